/*
 * Clears map-screen information chosen by bits of a flag mask, then optionally plays a sound
 * effect; each bit is tested on its own, so callers can combine them.
 */
using UnityEngine;

public partial class MapMain : MonoBehaviour
{
    /// <summary>
    /// Example: flag 10 (2|8) clears tile layers 0 to 4 and closes the minimap, leaving the unit
    /// info and the attribute window open.
    /// </summary>
    public void ClearInformation(int flag, int soundeffect)
    {
        if ((flag & 1) != 0)
        {
            this.freeCursolWindow = 0;
            this.windowManager.CloseUnitInfo();
            this.windowManager.ClosePreResultInfo();
            this.unitManager.CheckUnitPartyBlink(null, 0);
        }
        if ((flag & 4) != 0)
        {
            this.windowManager.CloseMapAttributeWindow();
        }
        if ((flag & 2) != 0)
        {
            this.mapViewCTRL.ClearTileMap(0);
            this.mapViewCTRL.ClearTileMap(1);
            this.mapViewCTRL.ClearTileMap(2);
            this.mapViewCTRL.ClearTileMap(3);
            this.mapViewCTRL.ClearTileMap(4);
            this.infomationUnitBack = null;
        }
        if ((flag & 8) != 0)
        {
            this.windowManager.CloseMiniMap();
        }
        // Bit 8 is tested before bit 16, so flag 24 closes the minimap and then sets it again, but
        // only when gameMiniMap is 1.
        if ((flag & 16) != 0 && this.gameSystemWork.gameMiniMap == 1)
        {
            this.windowManager.SetMiniMap(this.gameSystemWork.gameSelect, this.gameSystemWork.scenarioNumber);
        }
        if ((flag & 32) != 0)
        {
            this.mapViewCTRL.ClearTileMap(5);
        }
        // A negative soundeffect, such as -1, plays no sound.
        if (soundeffect >= 0)
        {
            this.soundCTRL.Audio_PlaySE(soundeffect);
        }
    }
}
