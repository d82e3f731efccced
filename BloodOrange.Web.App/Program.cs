/*
 * Starts the WebAssembly app with SubjectsView mounted on the #app element. ConfigureServices
 * registers the MediatR handlers from this assembly and one IStore. The tests call
 * ConfigureServices on its own, so they get the same registrations without a host.
 */
using BlazorState;
using BloodOrange.Web.App.Features.Subjects;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace BloodOrange.Web.App
{
  public class Program
  {
    public static async Task Main(string[] args)
    {
      var builder = WebAssemblyHostBuilder.CreateDefault(args);
      builder.RootComponents.Add<SubjectsView>("#app");
      ConfigureServices(builder.Services);
      await builder.Build().RunAsync();
    }

    public static void ConfigureServices(IServiceCollection services)
    {
      services.AddMediatR(config => config.RegisterServicesFromAssemblyContaining<Program>());
      // In WebAssembly a scoped service lives as long as the app, so one store holds every state
      // for the session.
      services.AddScoped<IStore, Store>();
    }
  }
}
