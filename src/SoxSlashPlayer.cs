/*
 * Sends play and stop requests to a SoxSlash chosen by index from the inspector array, and ignores
 * bad indexes and empty slots.
 */
using UnityEngine;

public class SoxSlashPlayer : MonoBehaviour 
{
	public SoxSlash[] soxSlashes;

	public void PlaySoxSlash(int slashIndex) 
	{
		// For a three-element array, index 3 fails the Length <= index test and the call returns.
		if(soxSlashes.Length <= 0 || slashIndex < 0 || soxSlashes.Length <= slashIndex) 
		{
			return;
		}

		if(soxSlashes[slashIndex] != null) 
		{
			soxSlashes[slashIndex].Play();
		}
	}
	
	public void StopSoxSlash(int slashIndex) 
	{
		if(soxSlashes.Length <= 0 || slashIndex < 0 || soxSlashes.Length <= slashIndex) 
		{
			return;
		}
		
		if(soxSlashes[slashIndex] != null) 
		{
			soxSlashes[slashIndex].Stop();
		}
	}

}
