/*
 * Spawns a copy of an impact effect at a hit point and schedules its destruction.
 */
using UnityEngine;

namespace CoverShooter
{ 
	public class HitEffect : MonoBehaviour
	{
		#region Public fields

		[Tooltip("Effect to be instantiated on the point of bullet impact.")]
		public GameObject Effect;

		[Tooltip("Time to wait before destroying an instantiated effect object.")]
		public float DestroyAfter = 5f;

		#endregion

		#region Public methods

		public void OnHit(Hit hit)
		{
			if (Effect == null)
			{
				return;
			}
			GameObject instance = Instantiate(Effect);
			instance.transform.parent = null;
			// Offsetting 0.1 units along the normal keeps the effect just off the surface; a hit
			// at (0,0,0) with normal (0,1,0) places it at (0,0.1,0).
			instance.transform.position = hit.Position + (hit.Normal * 0.1f);
			instance.SetActive(true);
			Destroy(instance, DestroyAfter);
		}

		#endregion

		#region MonoBehaviour methods

		private void OnValidate()
		{
			// Clamps negative inspector values to zero.
			DestroyAfter = Mathf.Max(0f, DestroyAfter);
		}

		#endregion
	}
}
