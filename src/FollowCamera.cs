using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class FollowCamera : MonoBehaviour
{

    public Text textField;
    public Camera cameraObject;
    public float MaxZoomValue;
    /// <summary>
    /// Looked up once in Start from the object named "Scripts"; FixedUpdate and adjustCameraSize
    /// read the worm dictionary through it.
    /// </summary>
    private Scripts scripts;
    /// <summary>
    /// When false, FixedUpdate returns at once, so the camera stops moving and zooming and the
    /// label is not refreshed.
    /// </summary>
    public bool enabled = true;
 
    private void Start()
    {
        scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
    }
    
    private void adjustCameraSize()
    {
        if (enabled == false)
        {
            return;

        }
        int numberofworms = scripts.statistics.wormsDictionary.Count;
        // Half the worm count, clamped below at 5 and then above at MaxZoomValue; 30 worms with
        // MaxZoomValue 12 gives 12.
        float newOrthographicSize =   numberofworms*0.5f;
        float currentOrthographicSize = cameraObject.orthographicSize;
        if (newOrthographicSize < 5)
        {
            newOrthographicSize = 5;
        }
        else if (newOrthographicSize > MaxZoomValue)
        {
            newOrthographicSize = MaxZoomValue;
        }
        // Moves 2·deltaTime of the remaining gap per step, so a 0.02 step closes 4%.
        cameraObject.orthographicSize = Mathf.Lerp(currentOrthographicSize, newOrthographicSize, 2f * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (enabled == false)
        {
            return;
        }

        Vector3 vector = Vector3.zero;
        
        foreach (KeyValuePair<int, Worm> gameObjectWorm in scripts.statistics.wormsDictionary)
        {
            vector += gameObjectWorm.Value.Parent.transform.position;
        }
        // With no worms the average is skipped, avoiding a division by zero; position and size
        // stay as they were.
        if (scripts.statistics.wormsDictionary.Count != 0)
        {
            vector /= scripts.statistics.wormsDictionary.Count;
            
            // Keeps the camera's own z and covers 6·deltaTime of the gap per step.
            if (cameraObject != null) cameraObject.transform.position = Vector3.Lerp(cameraObject.transform.position, new Vector3(vector.x, vector.y, cameraObject.transform.position.z), Time.deltaTime * 6.0f);
            adjustCameraSize();
           
        }

       
        if(textField != null ) textField.text = "Orthographic size: " + cameraObject.orthographicSize.ToString();
    }
}
