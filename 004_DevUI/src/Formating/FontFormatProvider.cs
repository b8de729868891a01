/*
 * Maps keys to font format providers. The map is either a dictionary filled through Add with
 * builder callbacks, or a picker function passed to the constructor.
 */
using NorleRo.Extensions;

namespace DevUI.Formating;
using System;
using System.Collections.Generic;

public class FontFormatProvider<TKey>
{
    /// <summary>
    /// When set, this decides every lookup.
    /// </summary>
    Func<TKey, IFontFormatProvider>? fontPicker { get; }

    Dictionary<TKey, IFontFormatProvider> provider { get; } = new Dictionary<TKey, IFontFormatProvider>();

    public FontFormatProvider(Func<TKey, IFontFormatProvider> fontPicker)
    {
        this.fontPicker = fontPicker;
    }

    public FontFormatProvider()
    {
    }

    public FontFormatProvider<TKey> Add(TKey key, Action<IBuildFontFormat> manipulate)
    {
        var builder = new FontFormatBuilder();
        // The callback configures the builder before it is stored.
        manipulate(builder);
        provider.AddOrUpdate(key, builder);
        return this;
    }

    public IFontFormatProvider FromKey(TKey key)
    {
        if (fontPicker != null)
        {
            // The picker takes precedence, so entries added through Add are not consulted.
            return fontPicker(key);
        }
        
        // Dictionary indexer: throws KeyNotFoundException for a key that was never added.
        return provider[key];
    }
}
