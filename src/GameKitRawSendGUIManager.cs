/*
 * Another empty MonoBehaviourGUI subclass; any behaviour comes from its base class.
 */
using UnityEngine;
using Prime31;


public class GameKitRawSendGUIManager : MonoBehaviourGUI
{
}
