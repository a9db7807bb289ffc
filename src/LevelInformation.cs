/*
 * Sets up a level-select button on Awake: it fills in a default title, checks saved progress and
 * picks the sprite. An unlocked, completed level passes itself to displayInfo.UpdateOverview, an
 * unlocked unfinished level gets sprite state 1, and a locked level gets state 0.
 */
using UnityEngine;

//Information stored on all level buttons for level selection

public class LevelInformation : MonoBehaviour {
    public int Level;
         public string Title;
    public string Description;
    
    [Range(0.0f, 100.0f)]
    public float OneStar = 33.0f;
    [Range(0.0f, 100.0f)]
    public float TwoStar = 66.0f;
    [Range(0.0f, 100.0f)]
    public float ThreeStar = 100.0f;

    public bool Completed;
    public bool Enabled;
    public bool IsSecret;

    public DisplayLevelInformation displayInfo;
	public int stars;

    void Awake() {
        if (Title.Length == 0) {
            // The title counts from Level minus two, so Level 3 becomes "Level 1".
            Title = "Level " + (Level - 2);
        }

        if (Enabled || ManageProgress.GetLevelUnlocked(Level)) {
            if (ManageProgress.GetCompletedLevel(Level)) {
                Completed = true;
                
                displayInfo.UpdateOverview(this);
            }
            else {
                gameObject.GetComponent<SpriteRenderer>().sprite = displayInfo.ButtonSpriteState[1];
                
            }
            // A level unlocked only through saved progress is marked Enabled here as well.
            Enabled = true;
        }
        else {
            gameObject.GetComponent<SpriteRenderer>().sprite = displayInfo.ButtonSpriteState[0];
        }
    }
}
