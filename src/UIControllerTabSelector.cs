using UnityEngine;

/// <summary>
/// Marks one tab of a tabbed menu; UIControllerManager keeps the current one in currentTabScript
/// and saves it in oldTabScript. No code reads more from it.
/// </summary>
public class UIControllerTabSelector : MonoBehaviour {
}
