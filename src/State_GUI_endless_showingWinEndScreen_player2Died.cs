/*
 * Same end screen as its base state, with the title set to PLAYER 2 DIED.
 */
using UnityEngine;
using Prime31;

public class State_GUI_endless_showingWinEndScreen_player2Died : State_GUI_endless_showingWinEndScreen
{
    public override void setYouDiedText()
    {
        uiScript.winMenuScript.youDiedText.text = "PLAYER 2 DIED";
    }
}
