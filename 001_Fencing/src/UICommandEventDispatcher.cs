/*
 * Broadcasts executed command bindings; the no-op default handler avoids a null check.
 */
using System;
using UiData;

public static class UICommandEventDispatcher
{    
    public static event Action<UICommandBinding> OnCommandExecuted = binding => { };

    public static void Execute(UICommandBinding binding)
    {
        OnCommandExecuted(binding);
    }
}
