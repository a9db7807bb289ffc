/*
 * Fades this foreground object, plus any includedObjects, toward a translucent colour while at
 * least one PlayerWorm-tagged object is inside its trigger, and back to its starting colour once
 * all have left. Worms are counted by the instance ID of the collider's parent, so several
 * colliders of one worm count once. Each fade is a coroutine started by name that stops the other.
 * Terrain vertex colours are changed and rebuilt on each step; without terrain the SpriteRenderer
 * colour changes instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DimForeground : MonoBehaviour
{	
	/// <summary>
	/// Keyed by the instance ID of the worm's parent object; the dimmed state ends only when this
	/// is empty.
	/// </summary>
	public IDictionary<int, GameObject> trackedWorms = new Dictionary<int, GameObject>();
	public float dimAlpha = 0.5f;
	private Color endColor;
	private Color startColor;
	private float lerpDuration = 0.5f;
	private float smoothness = 0.02f;
	public GameObject[] includedObjects;

	void Start()
	{
		// Both colours come from the terrain's starting vertex colour, or the sprite's colour where
		// there is no terrain. Only the dimmed one has its alpha replaced.
		endColor = gameObject.GetComponent<Brimetro2DT_PathTerrain>() ? gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor : gameObject.GetComponent<SpriteRenderer>().color;
		startColor = endColor;
		endColor.a = dimAlpha;
	}

	IEnumerator dim()
    {
        float progress = 0;
        // increment is 0.02 / 0.5 = 0.04, so the loop runs about 25 times, 0.02 s apart, taking
        // roughly half a second.
        float increment = smoothness / lerpDuration;
        // Used only when this object has no Brimetro2DT terrain.
        var myRenderer = gameObject.GetComponent<SpriteRenderer>();
        
        while(progress < 1)
        {
        	if(gameObject.GetComponent<Brimetro2DT_PathTerrain>() != null)
        	{
            	// The lerp starts from the current colour rather than startColor, so the change
            	// eases in as progress grows, and a fade started midway continues from wherever
            	// the colour is.
            	gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor = Color.Lerp(gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor, endColor, progress);
            	gameObject.GetComponent<Brimetro2DT_PathTerrain>().Build(true);
				for(int i = 0; i < includedObjects.Length; i++)
				{
					// Included objects are lerped from this object's freshly updated colour, so
					// they follow it; each one must carry a Brimetro2DT_PathTerrain.
					includedObjects[i].GetComponent<Brimetro2DT_PathTerrain>().vertexColor = Color.Lerp(gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor, endColor, progress);
            		includedObjects[i].GetComponent<Brimetro2DT_PathTerrain>().Build(true);
            	}
            }
            else if(myRenderer != null)
            {
            	myRenderer.color = Color.Lerp(myRenderer.color, endColor, progress);
            }
            
            progress += increment;
            yield return new WaitForSeconds(smoothness);
        }
        
    }
    
    IEnumerator undim()
    {
        float progress = 0;
        float increment = smoothness / lerpDuration;
        var myRenderer = gameObject.GetComponent<SpriteRenderer>();
        
        while(progress < 1)
        {
        	if(gameObject.GetComponent<Brimetro2DT_PathTerrain>() != null)
        	{
            	gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor = Color.Lerp(gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor, startColor, progress);
            	gameObject.GetComponent<Brimetro2DT_PathTerrain>().Build(true);
				for(int i = 0; i < includedObjects.Length; i++)
				{
					includedObjects[i].GetComponent<Brimetro2DT_PathTerrain>().vertexColor = Color.Lerp(gameObject.GetComponent<Brimetro2DT_PathTerrain>().vertexColor, startColor, progress);
            		includedObjects[i].GetComponent<Brimetro2DT_PathTerrain>().Build(true);
            	}
            }
            else if(myRenderer != null)
            {
            	myRenderer.color = Color.Lerp(myRenderer.color, startColor, progress);
            }
            
            progress += increment;
            yield return new WaitForSeconds(smoothness);
        }
        
    }
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only colliders whose parent is tagged PlayerWorm count, and that parent stands for the
		// whole worm.
		if(other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm")
		{
			GameObject wormOuter = other.transform.parent.gameObject;
			if(!trackedWorms.ContainsKey(wormOuter.GetInstanceID()))
			{
				trackedWorms.Add(wormOuter.GetInstanceID(), wormOuter);
			}
			
			// Starting by name lets StopCoroutine with the same name cancel the opposite fade;
			// every entry restarts dim, even for a worm already tracked.
			StopCoroutine("undim");
			StartCoroutine("dim");
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm")
		{
			GameObject wormOuter = other.transform.parent.gameObject;
			if(trackedWorms.ContainsKey(wormOuter.GetInstanceID()))
			{
				trackedWorms.Remove(wormOuter.GetInstanceID());
				// Undim starts only when the last tracked worm leaves; an exit by a worm that was
				// never recorded changes nothing.
				if(trackedWorms.Count == 0)
				{
					StopCoroutine("dim");
					StartCoroutine("undim");
				}
			}
		}
	}
}
