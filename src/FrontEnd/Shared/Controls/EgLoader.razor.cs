/*
 * Renders a centred Bootstrap spinner while IsLoading is true and nothing otherwise, so a page can
 * place it unconditionally.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.Shared.Controls
{
    /// <summary>
    /// A spinner while IsLoading.
    /// </summary>
    public class EgLoader : ComponentBase
    {
        [Parameter]
        public bool IsLoading { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tests find the spinner by its spinner-border class.
            if (IsLoading)
            {
                builder.AddMarkupContent(0, "<div class=\"d-flex justify-content-center p-3\"><div class=\"spinner-border text-primary\"></div></div>");
            }
        }
    }
}
