// Stand-in for the shooter asset's parts that the four CoverShooter scripts name: the Gun component
// (it shoots nothing) and the WeaponType enum.
using UnityEngine;

namespace CoverShooter
{
    public class Gun : MonoBehaviour
    {
    }

    public enum WeaponType
    {
    }
}
