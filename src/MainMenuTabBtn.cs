/*
 * Switches a main menu tab button between its selected and default sprite for all three button
 * states, and turns the label gradient off when selected and back on otherwise.
 */
using UnityEngine;

public class MainMenuTabBtn : MonoBehaviour {
        public UIButton mainMenuTabBtn;
        public string spriteNameDefault;
        public string spriteNameSelected;
        public TweenPosition selectTweener;
        public UILabel label;
        
        public void SetSelect(bool select) {
                // Setting normal, hover and pressed together keeps the tab's look from changing as
                // the pointer hovers or presses.
                if (select) {
                        mainMenuTabBtn.normalSprite = spriteNameSelected;
                        mainMenuTabBtn.hoverSprite = spriteNameSelected;
                        mainMenuTabBtn.pressedSprite = spriteNameSelected;
                        label.applyGradient = false;
                }
                else {
                        mainMenuTabBtn.normalSprite = spriteNameDefault;
                        mainMenuTabBtn.hoverSprite = spriteNameDefault;
                        mainMenuTabBtn.pressedSprite = spriteNameDefault;
                        label.applyGradient = true;
                }
        }
}
