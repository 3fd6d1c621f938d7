/*
 * A component that only exposes an inspector-assigned array of audio clips.
 */
using UnityEngine;
using DataCenterForCZ;
using EasyMobile;

public class StoreEventLinstener : MonoBehaviour 
{
    public AudioClip[] coinClips;
}
