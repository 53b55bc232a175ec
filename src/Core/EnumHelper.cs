using System.ComponentModel;
using System.Reflection;

namespace FenraRo.AnthropinoDynamiko.Utilities
{
    public static class EnumHelper
    {
        /// <summary>
        /// The Greek text of a value's [Description]; a value without one shows its name rather
        /// than nothing.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description
                ?? value.ToString();
        }
    }
}
