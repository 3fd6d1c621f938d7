/*
 * Holds a constant string equal to the name of SpriteRoot's boolean field.
 */
using UnityEngine;

public class VCPluginSettings
{
    public const string kFakeMemberName = "fakeMember";
}
