/*
 * Three ByteField subclasses whose bodies declare no members.
 */
namespace NorleRo.Classes;

public class Rule1 : ByteField
{
    
}

public class Rule2 : ByteField
{
    
}

public class Rule3 : ByteField
{
    
}
