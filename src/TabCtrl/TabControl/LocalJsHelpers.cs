/*
 * Loads a JavaScript module from the library's static content and wraps its focus, scroll and
 * caret helpers, each of which takes an element id. The import is lazy: the first helper call
 * starts it, and every later call awaits the same task, so the script is imported once per
 * instance. Each helper awaits the module and then invokes a function by name, returning the
 * script's result deserialized to the stated type.
 */
using Microsoft.JSInterop;

namespace Renmevik.KeywordFilterLibrary;

/// <summary>
/// How to use it
/// In a component :        inject as a local field
/// @inject LocalJsInterop? JSLocalHelpers
/// </summary>
public class LocalJsInterop : IAsyncDisposable
{
    /// <summary>
    /// Lazy keeps the import from running until a helper first needs the module.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public LocalJsInterop(IJSRuntime jsRuntime)
    {
        this.moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./../_content/KeywordFilterLibrary/DFRazorLibScripts.js").AsTask());
    }

    public async ValueTask<object> SetFocusTo(string id)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<object>("DFRL_helpers.focusTo", id);
    }

    public async ValueTask<object> ScrollToTop(string id)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<object>("DFRL_helpers.scrollToTop", id);
    }

    /// <summary>
    /// goDown and both ids are passed to the script as given; the scrolling itself happens in
    /// JavaScript.
    /// </summary>
    public async ValueTask<object> ScrollWithSelection(bool goDown, string containerId, string itemId)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<object>("DFRL_helpers.scrollWithSelection", goDown, containerId, itemId);
    }

    public async ValueTask<double> GetScrollTop(string id)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<double>("DFRL_helpers.getScrollTop", id);
    }
    /// <summary>
    /// Callers that await this resume about 200 ms after the script call returns, not right away.
    /// </summary>
    public async ValueTask<object> SetScrollTop(string id, double value)
    {
        var module = await moduleTask.Value;
        var res = await module.InvokeAsync<object>("DFRL_helpers.setScrollTop", id, value);
        await Task.Delay(200);//let the browser scroll before reloading
        return res;
    }

    public async ValueTask DisposeAsync()
    {
        // Checking IsValueCreated first means disposing never starts an import only to release it.
        if (moduleTask.IsValueCreated)
        {
            var module = await moduleTask.Value;
            await module.DisposeAsync();
        }
    }

    /// <summary>
    /// Returns the integer the script computes for the element with this id.
    /// </summary>
    public async ValueTask<int> GetCarretPosition(string id)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<int>("DFRL_helpers.getCarretPosition", id);
    }

    public async ValueTask<object> SetCarretPosition(string id, int value)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<object>("DFRL_helpers.setCarretPosition", id, value);
    }
}
