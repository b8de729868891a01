/*
 * Service module hooks for registering services and then using the built provider.
 */
using Microsoft.Extensions.DependencyInjection;

namespace FrontEnd.Razor.Base;

public interface IServiceModule
{
    void OnServiceInitialized(IServiceCollection services);
    void OnServiceInvoked(IServiceProvider services);
}
