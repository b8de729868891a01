/*
 * Turns an object into a ValueDisplayableCollection by reflection. A DisplayAttribute on the type
 * labels the collection. Each public property carrying a DisplayAttribute becomes one
 * DisplayableObject, whose text comes from GetPropertyValue.
 */
using LanmeDex.Data;
using NorleRo.Attributes;
using NorleRo.Reflexion;
using NorleRo.Types;
using System.Reflection;


namespace DevUI.UserControls.ReadData
{
    public class VASDataDisplayParser : FieldDisplayParserBase
    {
        public ValueDisplayableCollection Parse(DRANOVEXData data) => ParseObject(data);
    }

    public abstract class FieldDisplayParserBase
    {
        protected ValueDisplayableCollection ParseObject(object instance)
        {
            var t = instance.GetType();

            ValueDisplayableCollection parent = t.TryGetAttribute(out DisplayAttribute pAttrib) ?
                new ValueDisplayableCollection(pAttrib) :
                new ValueDisplayableCollection();

            DisplayAttribute disAttrib = default;
            foreach (var prop in t.GetProperties())
            {
                // Properties without the attribute are skipped, so only marked properties reach
                // the display.
                if (!prop.TryGetAttribute(ref disAttrib))
                    continue;
                var displayable = new DisplayableObject(disAttrib)
                {
                    Value = GetPropertyValue(prop, prop.GetValue(instance))
                };

                parent.Add(displayable);
            }
            return parent;
        }

        /// <summary>
        /// Subclasses can override this to format particular property types; the default uses
        /// ToString.
        /// </summary>
        protected virtual string GetPropertyValue(PropertyInfo prop, object value) => value.ToString();
    }


}
