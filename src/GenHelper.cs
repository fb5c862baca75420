/*
 * Static helpers that pick a random enum value, shuffle a list by emptying its input, and look up
 * Animation clip names by playing state or position.
 */
using UnityEngine;using System.Collections;using System;using System.Collections.Generic;using Random = UnityEngine.Random;

public class GenHelper : MonoBehaviour {

	public static T GetRandomEnum<T>()
	{
        Array values = Enum.GetValues(typeof(T));
		// Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1; an
		// enum with no members makes GetValue throw.
		return (T)values.GetValue(Random.Range(0,values.Length));
	}

    public static List<T> Randomize<T>( List<T> list)
	{
	        List<T> randomList = new List<T>();
	 
		    System.Random r = new System.Random();
	        while (list.Count > 0)
	        {
	            int index = r.Next(0, list.Count); //pick a random item from the master list
	            randomList.Add(list[index]); //place it at the end of the randomized list
	            // Removing each picked item empties the caller's list, so afterwards the elements
	            // exist only in the returned list.
	            list.RemoveAt(index);
	        }
		return randomList;
	}

	public static string getCurrentPlayingAnimationClipName(Animation animInput)
	{
		string _currentAnimString = string.Empty;
		foreach(AnimationState state in animInput)
		{
			if(animInput.IsPlaying(state.name))
			{
				// Later playing states overwrite earlier ones, so with several playing the last in
				// enumeration order wins; none playing returns an empty string.
				_currentAnimString = state.name;
			}
		}
		return _currentAnimString;
	}

	public static string GetClipNameByIndex(Animation animInput, int index)
	{
		int i = 0;
		foreach(AnimationState state in animInput)
		{
			if (i == index)
			{
				return state.clip.name;
			}
			i ++;
		}
		// Reached when the index is negative or past the last state.
		return string.Empty;
	}
}
