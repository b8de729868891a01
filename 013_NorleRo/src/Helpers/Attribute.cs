using NorleRo.Reflexion;

namespace NorleRo.Helpers;
