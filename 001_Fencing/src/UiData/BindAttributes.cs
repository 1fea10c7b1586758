using System;

namespace UiData
{
    /// <summary>
    /// Marks a context field that holds a Property or Collection bound by the views.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BindPropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a context field that holds a VariableContext.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BindEzVariableAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a context field that holds a Collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BindCollectionAttribute : Attribute
    {
    }
}

/// <summary>
/// Marks a parameterless method that command and click bindings may call, on a context or on
/// the Model of a context that is an IModelReference.
/// Global, as the screens and contexts that carry it need no using line.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class BindableMethodAttribute : Attribute
{
}
