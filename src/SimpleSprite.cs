/*
 * Subclass of SpriteRoot that adds no members and inherits its field and Hide method.
 */
using UnityEngine;


public class SimpleSprite : SpriteRoot
{
}
