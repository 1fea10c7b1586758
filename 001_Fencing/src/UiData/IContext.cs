using System;

namespace UiData
{
    /// <summary>
    /// A view model that bindings read by dotted paths, e.g. "Player.Points": each segment but the
    /// last leads to a nested context, the last names the Property, Collection or bindable method.
    /// The binding given is told about every VariableContext and Collection on the way, so it is
    /// bound again when one of them changes.
    /// </summary>
    public interface IContext
    {
        Property<T> FindProperty<T>(string path, UIBaseBinding binding);

        Property FindProperty(string path, UIBaseBinding binding);

        Collection FindCollection(string path, UIBaseBinding binding);

        Delegate FindCommand(string path, UIBaseBinding binding);
    }

    /// <summary>
    /// A context that knows the object it shows; bindable methods are also looked up on Model.
    /// </summary>
    public interface IModelReference
    {
        object Model { get; }
    }
}
