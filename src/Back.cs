/*
 * Leaves the current screen when Escape is pressed or Trigger is called, then loads scene 1, loads
 * scene 2 or quits, depending on option. The coroutine sets clicked first, so Update ignores
 * further Escape presses. It waits briefly, fades out through a SceneFadeInOut on the same object
 * if there is one, then calls Run.
 */
using UnityEngine;
using System.Collections;

public class Back : MonoBehaviour {
    public BackOption option = BackOption.WorldMap;

    private bool clicked;

    public enum BackOption {
        MainMenu,
        WorldMap,
        ExitGame
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && !clicked) {
            Trigger();
        }
    }

    public void Trigger() {
     
        StartCoroutine(FadeOutWithDelay());
    }

    IEnumerator FadeOutWithDelay() {
        clicked = true;

        yield return new WaitForSeconds(0.1f);

        SceneFadeInOut script = gameObject.GetComponent<SceneFadeInOut>();
        // Without a fader, Run follows the 0.1 second wait directly; with one, it waits another
        // 0.5 seconds so the 0.2 second fade can finish.
        if (script) {
            script.fadeOutDelay = 0;
            script.fadeOutDuration = 0.2f;
            script.FadeToBlack();
            yield return new WaitForSeconds(0.5f);
        }
        Run();
    }

    void Run() {
        switch (option) {
            case BackOption.MainMenu:
                Application.LoadLevel(1);
                break;
            case BackOption.WorldMap:
                Application.LoadLevel(2);
                break;
            case BackOption.ExitGame:
                Application.Quit();
                break;
        }
    }
}
