/*
 * MonoBehaviour base exposing a public boolean field and a Hide(bool) method, which SimpleSprite
 * inherits.
 */
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public bool fakeMember = false;

    public void Hide( bool val )
    {
    }
}
