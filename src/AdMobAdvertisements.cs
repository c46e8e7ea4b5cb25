/*
 * Empty MonoBehaviour that declares no fields or behaviour.
 */
using UnityEngine;

public class AdMobAdvertisements : MonoBehaviour
{
}
