/*
 * Tap-and-slide input screen that only forwards action clicks by index to SelectAction.
 */
using S;
using UnityEngine;

namespace Fencing
{
    public class BattleInputTapSlideScreen : BattleInputBaseScreen
    {
        public void ClickAction(int actionIndex)
        {
            this.SelectAction(actionIndex);
        }
    }
}
