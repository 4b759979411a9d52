/*
 * Inspector-serializable pairing of a weapon object, its holstered version and its animation type.
 * Gun looks up the Gun component on Item and yields null when Item is unset.
 */
using UnityEngine;

namespace CoverShooter
{ 
	[System.Serializable]
	public struct WeaponDescription
	{
		#region Public fields

		[Tooltip("Link to the weapon object containg a Gun component.")]
		public GameObject Item;

		[Tooltip("Link to the holstered weapon object which is made visible when the weapon is not used.")]
		public GameObject Holster;

		[Tooltip("Defines character animations used with this weapon.")]
		public WeaponType Type;

		#endregion

		#region Public properties

		public Gun Gun
		{
			get
			{
				return Item == null ? null : Item.GetComponent<Gun>();
			}
		}
		#endregion
	}
}
