using LanmeDex.DataSerializers;
using LanmeDex.Logging;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Interfaces;

namespace LanmeDex.Data;

internal class DRANOVEXDataDeserializer() : FieldDeserializer 
{
    public override IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher)
    {
        // A batcher set on this deserializer replaces the one passed in.
        if(DataBatcher != null) { // use custom batcher if it was set
            batcher = DataBatcher;
        } 
        
        // This runs lazily as the caller enumerates. Each slice gets a new instance and a new
        // field, so the yielded items share no state.
        foreach(var allocated in batcher(array)) {
            var value = CreateInstance(); 
            var field = Field.CreateNew();
            Field.Setter(allocated,field);
            value.SetPage(field); 
            if(ByteFieldSerializerExtensions.LogDeserialization) {
                Log.Debug($"{Field.PageType.Name} {allocated}: \n{ByteField.Print(field)}");
            }
            yield return value; 
        }
    }
    /// <summary>
    /// ModelType must derive from DRANOVEXData and have a parameterless constructor, otherwise this
    /// throws.
    /// </summary>
    private DRANOVEXData CreateInstance() 
        => (DRANOVEXData)Activator.CreateInstance(ModelType)!;
}
