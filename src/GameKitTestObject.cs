/*
 * Holds inspector references to two GUIText fields and a Transform, and defines no methods.
 */
using UnityEngine;
using Prime31;

public class GameKitTestObject : MonoBehaviour
{
    private static GameKitTestObject _instance;
    public GUIText guiTextField;
    public GUIText guiTextFieldTime;
    public Transform someTransform;
}
