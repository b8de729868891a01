/*
 * Address and size pair; the nested Simple record implements it with value equality.
 */
namespace NorleRo.Classes;

public interface IMapAdress
{

    int Adress { get; }
    int Size { get; }
    public record Simple(int Adress, int Size) : IMapAdress { }
    
}
