/*
 * Sets up an interactive server Blazor app and registers the services the keyword filter
 * components use: the localizer and versioning as singletons, and the JS interop per circuit.
 */
using KeywordFilterExample;
using Renmevik.KeywordFilterLibrary;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddSingleton<ILocalizer, Localizer>();
builder.Services.AddSingleton<Versioning>();
builder.Services.AddScoped<LocalJsInterop>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
