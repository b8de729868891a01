/*
 * Builds a parameter device request for the page-amount definitions of the given data types and
 * keeps those definitions alongside it.
 */
using IxdaVel.Types;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Data;

public class PageAmountRequest : ParameterDeviceRequest
{
    public PageAmountParameter[] PageAmountDefinitions {get;} = [];  
    
    public static PageAmountRequest Create(params VASDataType[] types)
        => new ([.. PageAmountParameter.GetDeviceRequests(types)]); 

    private PageAmountRequest(IEnumerable<PageAmountParameter> requests) : base(false){
        Name = "Page amount Request";
        PageAmountDefinitions = [..requests];
        // One parameter is added per definition, in the same order.
        Add(requests.Select(r => r.Parameter));
    }
}
