/*
 * Accept-or-reject test whose mode picks the predicate: Whitelist uses Accept, Blacklist rejects
 * what Ignore matches, and Disable passes everything.
 */
#nullable enable
using System;

namespace DallaDex.Devices
{
    public class Filter<TType>
    {

        public enum Type { Whitelist, Blacklist, Disable }

        public Filter<TType>.Type FilterSettings { get; set; } = Filter<TType>.Type.Whitelist;
        public Predicate<TType> Accept { get; set; } = new Predicate<TType>(id => true);
        public Predicate<TType> Ignore { get; set; } = new Predicate<TType>(id => false);

        /// <summary>
        /// Built anew on each read, using the mode and predicates current at that moment.
        /// </summary>
        public Predicate<TType> IsValid => new(value => FilterSettings switch
        {
            Type.Whitelist => Accept(value),
            Type.Blacklist => !Ignore(value),
            _ => true
        });

    }
}
