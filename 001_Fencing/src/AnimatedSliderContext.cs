/*
 * Exposes an int Property for UI binding, with a plain Number accessor that reads and writes
 * through that same Property.
 */
using UiData;

public class AnimatedSliderContext : MonoBehaviourContext
{
	private readonly Property<int> _privateNumberProperty = new Property<int>();

	public Property<int> NumberProperty
	{
		get { return _privateNumberProperty;
		}
	}

	public int Number
    {
        get { return NumberProperty.GetValue(); }
        set { NumberProperty.SetValue(value); }
    }
}
