/*
 * Works out a page type's byte layout and caches it per type. Analyze takes either a ByteField
 * directly or a wrapper type. In a wrapper, the generic base argument or one extra ByteField field
 * names the page. It then checks that the page has a working parameterless constructor and sums
 * its byte positions into DataSize. When a SectorInfoAttribute is present, it copies the sizes
 * from it.
 */
using System.Linq;
using System.Reflection;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Reflexion;

namespace LanmeDex.Data
{
    using Types.Attributes;
    using IxdaVel.Types;

    /// <summary>
    /// Defines the <see cref="PageAlignment" />
    /// </summary>
    public sealed record PageAlignment : IPageAlignment
    {
        /// <summary>
        /// Gets or sets the DataSize
        /// </summary>
        public int DataSize { get; set; }

        /// <summary>
        /// Gets the PageSize
        /// </summary>
        public int PageSize { get; init; } = 512;

        /// <summary>
        /// Gets the MinAmountPages
        /// </summary>
        public int MinAmountPages { get; init; } = 1;

        /// <summary>
        /// Gets the BlockSize
        /// </summary>
        public int BlockSize { get; init; } = 1;
    }

    public sealed class PageAlignmentAnalyzer
    {
        /// <summary>
        /// Shared by all analyzer instances. Entries are stored under the resolved page type, so
        /// passing a wrapper type repeats the resolution and analysis on each call.
        /// </summary>
        private static Dictionary<Type, PageAlignment> cache = [];

        public Validation<PageAlignment> Analyze(Type PageBaseType)
        {
            if (cache.TryGetValue(PageBaseType, out PageAlignment pageAlignement))
                return pageAlignement;

            if (PageBaseType.Is<ByteField>() == false)
            {
                // Walks the base chain for a generic argument and stops at DRANOVEXData, so a
                // non-generic type fails here.
                if (!tryGetFieldType(PageBaseType, out Type pageType))
                    return $"{PageBaseType.FriendlyName()} is not of type {typeof(ByteField).FriendlyName()}";

                // Any ByteField field whose type differs from the generic argument counts as an
                // override. Exactly one such field replaces the page type; two or more are
                // rejected.
                var pageParsers = PageBaseType.GetFields<ByteField>(BindingFlagsSlim.Instance).Where(p => p.FieldType != pageType);
                if (pageParsers.Any())
                {
                    if (pageParsers.Count() > 1)
                        return "Multiple overriden page parsers not supported";

                    pageType = pageParsers.First().FieldType;
                }
                PageBaseType = pageType;
            }

            try
            {
                // The instance is discarded; this only proves that a parameterless constructor
                // exists and runs without throwing.
                var device = (ByteField)Activator.CreateInstance(PageBaseType);
            }
            catch { return $"Invalid default base type constructor for {PageBaseType.FriendlyName()}"; }

            // For AccPageData the declared ranges add up to 4+4+2+1+1+2+498 = 512.
            var bytesCount = new ByteFieldPositionAnalyzer().GetBytePositions(PageBaseType).Sum(p => p.Count);

            var pageInfo = new PageAlignment() with { DataSize = bytesCount };

            var pageAttr = PageBaseType.FirstOccurenceOf<SectorInfoAttribute>();
            if (pageAttr != null)
            {
                pageInfo = new PageAlignment()
                {
                    MinAmountPages = pageAttr.MinAmountPages,
                    BlockSize = pageAttr.BlockSize,
                    PageSize = pageAttr.PageSize,
                    DataSize = pageInfo.DataSize
                };
            }

            // The attribute's DataSize is a fallback, used only when no byte positions were
            // summed.
            if (pageInfo.DataSize == 0 && pageAttr != null && pageAttr.DataSize != 0)
                pageInfo.DataSize = pageAttr.DataSize;

            cache.AddOrUpdate(PageBaseType, pageInfo);

            return pageInfo;
        }

        private bool tryGetFieldType(Type samplerType, out Type fieldType)
        {
            // On each base type, tries the two-argument IsGeneric form before the one-argument
            // form and returns the first match.
            for (var baseType = samplerType; baseType != null && baseType != typeof(DRANOVEXData); baseType = baseType.BaseType)
                if (baseType.IsGeneric(out Type _, out fieldType) || baseType.IsGeneric(out fieldType))
                    return true;

            fieldType = null;
            return false;
        }
    }
}
