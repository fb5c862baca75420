/*
 * Same end screen as its base state, with the title set to SCIENTIST DIED.
 */
using UnityEngine;
using Prime31;

public class State_GUI_endless_showingWinEndScreen_scientistDied : State_GUI_endless_showingWinEndScreen
{
    public override void setYouDiedText()
    {
        uiScript.winMenuScript.youDiedText.text = "SCIENTIST DIED";
    }
}
