/*
 * Reuses the whole endless end screen, changing only the title to OUT OF TIME.
 */
using UnityEngine;
using Prime31;

public class State_GUI_endless_showingWinEndScreen_outOfTime : State_GUI_endless_showingWinEndScreen
{
    public override void setYouDiedText()
    {
        uiScript.winMenuScript.youDiedText.text = "OUT OF TIME";
    }
}
