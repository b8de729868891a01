global using NorleRo.Extensions;
global using MoreLinq;
