/*
 * Numbers the first tutorial's steps 1 to 5; zero, the default value, has no name.
 */
using UnityEngine;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic;

namespace Fencing
{
    public enum FirstTutorialPhaseEvent
    {
        TutorialFirstMessage = 1,
        TutorialBasicAttack = 2,
        TutorialBasicBlock = 3,
        TutorialBasicSpecial = 4,
        TutorialFirstFight = 5
    }
}
