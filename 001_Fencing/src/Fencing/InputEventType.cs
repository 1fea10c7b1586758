/*
 * Input kinds: forward and backward press and release, plus an action.
 */
using System;
using UnityEngine;
namespace Fencing
{
    public enum InputEventType
    {
        ForwardDown,
        ForwardUp,
        BackwardDown,
        BackwardUp,
        Action
    }
}
