/*
 * A lazily created shared instance, reached through Call, groups data content access, the download
 * task and parameter reads; each member is created together with its owner and never reassigned.
 */
using System;
using System.Reflection.Metadata.Ecma335;

using DallaDex.Communication;
using DallaDex.Communication.Data;

namespace DallaDex.Processing;

public class DeviceAccessAPI
{

    internal static Lazy<DeviceAccessAPI> instance = new();

    public static DeviceAccessAPI Call => instance.Value;

    // Data Access API.
    public _data Data { get; } = new();

    // Configuration settings.
    public _parameter Config { get; } = new();

    public class _data
    {
        // Data Access Functions.
        public DataContentAccess DataContent { get; } = new();

        // Data Access Tasks.
        public DataDownloadTask Download { get; } = new();
    }

    public class _parameter
    {
        public ParameterReadAccess Read { get; } = new();
    }
}
