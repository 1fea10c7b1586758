/*
 * Exposes the inspector-edited Paths list as the paths this binding references, so one binding can
 * name several.
 */
namespace UiData
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class UIMultiBinding : UIBaseBinding
    {
        public List<string> Paths;

        public override IList<string> ReferencedPaths
        {
            get { return Paths; }
        }
    }

}
