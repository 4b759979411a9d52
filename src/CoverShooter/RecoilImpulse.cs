/*
 * Recoil push in one direction, with a progress value starting at zero.
 */
using UnityEngine;

namespace CoverShooter
{ 
	public struct RecoilImpulse
	{
		public Vector3 Direction;
		public float Progress;

		public RecoilImpulse(Vector3 direction)
		{
			Direction = direction;
			Progress = 0f;
		}
	}
}
