/*
 * Splits a page of bytes into fixed-size records and describes each record member by member: name,
 * raw bytes, decoded value and byte range. CompileExtractor turns each analyzed field position
 * into a small getter and collects the ones that fail as validation errors. It returns a function
 * that walks the data in byteLength chunks and runs every successful getter on each chunk. The
 * extension methods read that result, splitting a record's members into header bytes and a final
 * sample block.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Analyzers.ByteFields
{
    public static class MoreInfoExtesnions
    {
        /// <summary>
        /// True only when the page produced exactly one record.
        /// </summary>
        public static bool HasSamples(this PageDataInfo self) => self.Entries.Count == 1;

        public static (ByteArray headerInfo, ByteArray sampleData) SplitHeaderAndSamples(this PageDataInfo self)
        {
            // Uses the first record only, so the page must hold at least one entry.
            return self.Entries.First().SplitHeaderAndSamples();
        }

        public static (ByteArray header, ByteArray samples) SplitHeaderAndSamples(this DataInfo self)
        {
            // With no members both parts are empty, and a single member counts as samples alone.
            // With more members, the last one is the samples and all earlier slices are joined in
            // order as the header.
            switch (self.Members.Count)
            {
                case 0:
                    return (new ByteArray(), new ByteArray());
                case 1:
                    return (new ByteArray(), self.Members[0].Slice);
                default:
                    return (self.Members.SkipLast(1).Select(m => m.Slice).FlattenArray(), self.Members.Last().Slice);
            }
        }

        /// <summary>
        /// End bytes set by createGetter are inclusive, so a member at Start 4 with Count 2 has
        /// EndByte 5 and this returns 1.
        /// </summary>
        public static int Length(this DataInfo.member self) => (self.EndByte - self.StartByte);
    }

    internal sealed class PageDataDocumentationAnalyzer
    {
        public PageDataExtractor CompileExtractor(ByteFieldAnalyzer.output type, int byteLength, out List<Validation> errors)
        {
            // Each position becomes a Validation. Failures are split off into failedGetters, and
            // successes are unwrapped into a list of getters.
            var compiledGetters = type.Members
                .Select(createGetter)
                .SplitOnPredicate(p => p.Success, out var failedGetters)
                .SelectValues()
                .ToList();

            errors = failedGetters.Select(v => new Validation(v.Message)).ToList();

            DataInfo getmembers(ByteArray arr)
            {
                return new DataInfo(arr)
                {
                    Members = compiledGetters.Select(s => s(arr)).ToList()
                };
            }

            PageDataInfo extractor(ByteArray data)
            {
                ByteArrayEnumerator enumerator = new ByteArrayEnumerator(data);

                // ToList forces the enumeration through all chunks, so the enumerator has consumed
                // the data before its Remainder is read below.
                var allEntries = enumerator.AsEnumerable(byteLength).Select(getmembers).ToList();

                return new PageDataInfo(data, allEntries) with
                {
                    Remainder = enumerator.Remainder
                };
            }

            return extractor;
        }

        /// <summary>
        /// Builds a function from a byte array to member description we want to extract.
        /// </summary>
        private delegate DataInfo.member getter(ByteArray Input);

        private Validation<getter> createGetter(ByteFieldPosition Position)
        {
            var endian = Position.Endian;

            var member = Position.Info;

            // Offsets are relative to the record chunk handed to the getter, not to the whole
            // page.
            ByteArray slice(ByteArray arr) => arr.Slice(Position.Start, Position.Count);

            Validation<getter> buildgetter(Func<ByteArray, object> cast)
            {
                return new getter(input => {

                    var member = slice(input);

                    // The end byte is inclusive: Start 8 with Count 4 gives 11.
                    return new DataInfo.member(Position.Info.Name, member, cast(member), Position.Start, Position.Start + Position.Count - 1);
                });
            }

            if (member.FieldType == typeof(int))
            {
                return buildgetter(value => value.ToInt(endian));
            }
            if (member.FieldType == typeof(uint))
            {
                // The unsigned types reuse the signed readers and reinterpret the bits, so an int
                // of -1 becomes 4294967295.
                return buildgetter(value => unchecked((uint)value.ToInt(endian)));
            }
            if (member.FieldType == typeof(byte))
            {
                // A byte field reads only the first byte of its slice.
                return buildgetter(value => value[0]);
            }
            if (member.FieldType == typeof(byte[]))
            {
                return buildgetter(value => value.ToArray());
            }
            if (member.FieldType == typeof(ByteArray))
            {
                return buildgetter(value => value);
            }
            if (member.FieldType == typeof(short))
            {
                return buildgetter(value => value.ToShort(endian));
            }
            if (member.FieldType == typeof(ushort))
            {
                return buildgetter(value => unchecked((ushort)value.ToShort(endian)));
            }
            if (member.FieldType == typeof(string))
            {
                return buildgetter(value => value.ToAnsiString(true));
            }

            // For an unsupported field type this message is returned and becomes a failed
            // Validation, which CompileExtractor reports as an error.
            return $"Setting Fieldtype {member.FieldType} not supported";
        }
    }
}
