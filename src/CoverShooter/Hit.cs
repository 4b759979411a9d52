/*
 * Value type for one impact: where it landed, the surface normal, the damage dealt and the object
 * that caused it.
 */
using UnityEngine;

namespace CoverShooter
{
	public struct Hit
	{
		#region Public fields
		public Vector3 Position;
		public Vector3 Normal;
		public float   Damage;
		public GameObject Attacker;
		#endregion

		#region Constructors
		public Hit(Vector3 position, Vector3 normal, float damage, GameObject attacker)
		{
			Position = position;
			Normal = normal;
			Damage = damage;
			Attacker = attacker;
		}
		#endregion
	}
}
