/*
 * Produces documentation for the device protocol layer: a static markup description plus two
 * printers that fill a documentation builder. HostCommands registers CommandDefinitionPattern with
 * a parser and calls it for each command type while the parse text is being interpolated, so the
 * pattern's topics are emitted before Parse reads the returned names. KnownProtocols looks up the
 * types implementing IHasProtocols, groups the non-interface ones into keyword-named compilations
 * and parses a heading tree that references them.
 */
using System;
using System.Linq;
using NorleRo.MetaProgramming.Documentations;
using IxdaVel.Communication;
using IxdaVel.Communication.Protocols;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Reflexion;
using NorleRo.Types;
using static IxdaVel.Communication.PatternPrinters;

namespace IxdaVel.Communication
{
    public class DeviceProtcolsDocumentation : DocumentationNote.Document, DocumentationNote.Marker
    {
        public static string Description { get; } = """
            public [ProtocolCollection]
                Base class for a collection of communication protocols. Classes are segregated by their commtype and device type
                Folder structure is based on their comm type 
                
                #core [GetProtocols] uses reflection to catalogue implementations by commtype
                    #see [IHasProtocols] as parse targets for reflection
                    
                #include [ProtocolManager] indexed collection of protocols with a couple accessors
                    #user [EndpointExecution]

                #embed [KnownProtocols]
                    
            #see [ProtocolFrameworkDocumentation] for more details about the syntax
            
            internal [IHasProtocols] 
                marker interface which indicate that Methods are present that return protocols of certain features of each device
                can be seen as namespace for the device API 

                #include [IHasProtocols] input parameter are somewhat but implementation can be wildly diffrent across devices

            #embed [HostCommands] fist message sent to device to initiate a specific protocol
                #user [ProtocolCollection] implementations need to know the correct command to send 

        """;

        /// <summary>
        /// Calls whichever delegate HostCommands stored in the struct with typeof(TType); the
        /// returned text, the type's Name for CommandDefinitionPattern, is spliced into the parse
        /// input.
        /// </summary>
        static string commandPattern <TType>(ref ParsingRefs a)=> a.cmdPattern(typeof(TType));
        

        public static DocumentPrinter HostCommands => builder =>
        {
            ParsingRefs parsingRefs;
            var parser = builder.CreateParser("Host Commands");
            parsingRefs.cmdPattern = parser.RegisterPattern(CommandDefinitionPattern);
            // The interpolations run before Parse is called, so each command type is documented
            // through the pattern first, and the parser then sees only the returned names, e.g.
            // Firmware and Bootloader.
            parser.Parse($$"""
                    # Terminal and Release Transmitters
                    
                    ## Firmware [{{commandPattern<TerminalBootloaderCommandsB.Firmware>(ref parsingRefs)}}]
                    ## Bootloader [{{commandPattern<TerminalBootloaderCommandsB.Bootloader>(ref parsingRefs)}}]

                    # Vertex Collars (USB)

                """);
        };

        public static DocumentPrinter KnownProtocols => builder =>
        {
            (var Interfaces, var Implementations) = builder
                    .FindTypes(t => t.Implements<IHasProtocols>() && t != typeof(IHasProtocols))
                    .SplitOnPredicate(t => t.IsInterface);

            // Each keywordBlock call runs while this string is built, so its compilation is added
            // to the builder before Parse reads the heading that names it.
            var res = $"""
                # Known Protocols 
                    All classes that declare protocols for one or more endpoint types

                    # USB [{keywordBlock("USB")}]
                    # Terminals [{keywordBlock("Terminal")}
                        # Release Transmitter [{keywordBlock("RT", "ReleaseTransmitter")}]
                    # Remote Devices
                        # UHF [{keywordBlock("RF", "UHF")}
                        # Bluetooth [{keywordBlock("BLE", "Bluetooth")}
                    # Control Devices [{keywordBlock("FTDI")}]
            """;
            builder.Parse(res);

            // Collects implementations whose names match any of the words into a compilation named
            // "like" plus the joined words, e.g. likeRTReleaseTransmitter, grouped by nesting.
            // Each entry shows the name, the nesting path and the shortened protocol name, and the
            // block cast to string is what goes into the heading.
            string keywordBlock(params string[] words)
            {
                var block = builder.AddCompilation("like" + string.Join("", words));
                // Removes an IHas prefix, then a Protocol suffix, then a Protocols suffix, in that
                // order.
                string protocolName(Type s) => s.Name.TrimStart("IHas").TrimEnd("Protocol").TrimEnd("Protocols");
                var matches = Implementations.WherePredicate(t => words.MatchesAny(t.Name));
                block.GroupByNesting(matches, (t, bb) => bb.Add(new DocItem.String($"{t.Name} - {t.Nesting()} :: {protocolName(t)}")));
                return (string)block;
            }
        };

        struct ParsingRefs
        {
            public Func<Type, string> cmdPattern;
        }
    }

    class PatternPrinters
    {

        /// <summary>
        /// Looks one level below each nested type of the given type: enums are listed under a
        /// Defines topic and ByteField types under Commands. A nested type with nothing nested
        /// inside adds nothing, and other kinds of types are left out. The returned Name is what
        /// the parse text receives.
        /// </summary>
        public static DocumentationDelegate CommandDefinitionPattern = (type, builder) =>
        {
            builder.GroupByNesting(type.GetNestedTypes(),
            (t, builder) =>
            {
                var nested = t.GetNestedTypes();
                if (nested.Length == 0)
                    return;
                var defs = nested.SplitOnPredicate(s => s.IsEnum, out var remainder);
                var commands = remainder.Where(v => v.Is<ByteField>());
                if (defs.Any())
                {
                    using var _ = builder.CreateTopic("Defines", out var defines);
                    defs.ForEach(e =>
                    {
                        defines.Add(new DocItem.String($"Enum {e}"));
                    });
                }
                if (commands.Any())
                {
                    using var _ = builder.CreateTopic("Commands", out var commandList);
                    commands.ForEach(e =>
                    {
                        commandList.Add(new DocItem.String($"Add {e}"));
                    });
                }
            });

            return type.Name;
        };
    }

}
