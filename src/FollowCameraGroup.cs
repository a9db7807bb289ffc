/*
 * Each physics step picks which player worms the main camera should track, eases the camera toward
 * them and eases its orthographic size back to 5. Candidates come from the shared statistics worm
 * dictionary, kept only when their parent is tagged PlayerWorm and they are not in the
 * reached-exit dictionary; if that leaves none, exited player worms are allowed again. One worm is
 * followed directly, two by their midpoint, and three or more by a priority worm that is chosen
 * again from time to time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class FollowCameraGroup : MonoBehaviour {
	
	public int updateTime = 1;
	public bool enabled = true;
	public float MaxZoomValue;

	/// <summary>
	/// Time of the last priority pick, taken from the wall clock with DateTime.Now rather than game
	/// time, so time scale does not affect it.
	/// </summary>
	private DateTime lastChecked = DateTime.Now; 
	private Camera cameraObject;

	/// <summary>
	/// Index into the enumeration order of validWormToFollow, not a worm id.
	/// </summary>
	private int priorityWorm = 0;
	private int oldPrio = 1;
	private GameObject priorityWormGameObject;

	public IDictionary<int, Worm> validWormToFollow = new Dictionary<int, Worm>();
	private Scripts scripts;

	private Vector3 temp = Vector3.zero;
	private float newSize = 5f;

	// Use this for initialization
	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		cameraObject = Camera.main;
	}

	void FixedUpdate() {
		if(!enabled){
			return;
		}
		TimeSpan timeLapsed = DateTime.Now - lastChecked;

		validWormToFollow = scripts.statistics.wormsDictionary.Where(x => 
		                                                          !scripts.statistics.wormsReachedExitDictionary.ContainsKey(x.Key) && 
		                                                          x.Value.Parent.tag.Equals("PlayerWorm")
		                                                          ).ToDictionary(x => x.Key, x => x.Value );

		
		//if no valid worm found, then just follow a worm :)
		if(validWormToFollow.Count == 0 && scripts.statistics.wormsDictionary.Count != 0)
		{	
			validWormToFollow = scripts.statistics.wormsDictionary.Where(x => x.Value.Parent.tag.Equals("PlayerWorm")).ToDictionary(x => x.Key, x => x.Value );
		}

		Vector3 newTargetPosition = Vector3.zero;
		if(validWormToFollow.Count != 0)
		{
			if(validWormToFollow.Count == 1)
			{
				newTargetPosition = validWormToFollow.ElementAt(0).Value.transform.position;
			}
			else if(validWormToFollow.Count == 2)
			{
				Vector3 middle = Vector3.zero;
				foreach(KeyValuePair<int, Worm> item in validWormToFollow)
				{
					middle += item.Value.transform.position;
				}
				middle /= validWormToFollow.Count;

				newTargetPosition = middle;
			}
			else if(validWormToFollow.Count > 2)
			{
				//multiple arg
				if(timeLapsed.Seconds > (updateTime-1) || !priorityWormGameObject)
				{
					oldPrio = priorityWorm;
					priorityWorm = findPriorityWorm();
					// ElementAt walks the dictionary rebuilt in this step, so the index only has
					// meaning for this step's set of worms.
					priorityWormGameObject = validWormToFollow.ElementAt(priorityWorm).Value.gameObject;
					lastChecked = DateTime.Now;
				}
				newTargetPosition = priorityWormGameObject.transform.position;
			}


			if(cameraObject != null)
			{
				//start follow worm unequal position of camera
				temp.x = newTargetPosition.x;
				temp.y = newTargetPosition.y;
				temp.z = cameraObject.transform.position.z;

				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so with 0.02 the
				// camera closes 8% of the gap per step.
				cameraObject.transform.position = Vector3.Lerp(cameraObject.transform.position, temp, Time.deltaTime * 4f);
			}
		}

		adjustCameraSize();
	}

	/// <summary>
	/// Sums each worm's distance to every worm (its own adds 0) and returns the index with the
	/// smallest sum, which is the worm nearest the rest of the group. Example: distances A-B 1, B-C
	/// 1, A-C 2 give totals 3, 2, 3, so B at index 1 is returned.
	/// </summary>
	private int findPriorityWorm()
	{
		float[] totalDistanceToOtherWorms = new float[validWormToFollow.Count];

		for(int i = 0; i < validWormToFollow.Count; ++i)
		{
			for(int j = 0; j < validWormToFollow.Count; ++j)
			{
				totalDistanceToOtherWorms[i] += Vector3.Distance(validWormToFollow.ElementAt(i).Value.transform.position, 
				                                                 validWormToFollow.ElementAt(j).Value.transform.position);
			}		
		}

		float largestDistance = 0;
		int indexOfLargestDistance = 0;

		for(int i = 0; i < validWormToFollow.Count; ++i)
		{
			// A running value of zero is always replaced, so the first worm seeds the minimum; a
			// later worm replaces it only with a strictly smaller total.
			if(largestDistance > totalDistanceToOtherWorms[i] || largestDistance == 0)
			{
				indexOfLargestDistance = i;
				largestDistance = totalDistanceToOtherWorms[i];
			}
		}
		return indexOfLargestDistance;
	}
	
	private void adjustCameraSize()
	{
		if(!enabled){
			return;
		}
		float oldSize = cameraObject.orthographicSize;

		// The target size is fixed at 5, so this only eases back from a size set elsewhere; at a
		// 0.02 s step it closes 4% of the gap per step.
		newSize = 5f;
		
		cameraObject.orthographicSize = Mathf.Lerp(oldSize, newSize, 2 * Time.deltaTime);
	}
}
