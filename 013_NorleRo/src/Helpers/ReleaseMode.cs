/*
 * Build or deployment mode with three members; Debug is 0 and so is the default.
 */
namespace NorleRo.Helpers;

public enum ReleaseMode
{
    Debug,
    Customer,
    Production,
}
