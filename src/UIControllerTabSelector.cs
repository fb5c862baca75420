using UnityEngine;

/// <summary>
/// Marks one tab of a tabbed menu; UIControllerManager keeps the current one in currentTabScript
/// and saves it in oldTabScript.
/// </summary>
public class UIControllerTabSelector : MonoBehaviour {
}
