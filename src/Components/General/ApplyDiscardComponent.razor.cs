/*
 * Shows an "UnSaved Changes!" warning and a Discard button while the edit model's change tracker
 * reports changes. It re-renders by subscribing StateHasChanged to the tracker's Changed event.
 * OnParametersSet rewires that subscription each time, attaching a new ChangeTracker to a model
 * that has none. Discard and Dispose both remove the subscription, and Discard then hands control
 * to the parent through OnDiscard.
 */
using Silver.Application.Components;

#nullable disable

namespace Silver.Blazor.Editor.Components.General
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Silver.Models.EditModel;

    using System;
    /// <summary>
    /// Code behind for ApplyDiscard Component
    /// </summary>
    public class ApplyDiscardComponent : SilverSolutionComponentBase, IDisposable
    {
        /// <summary>
        /// The <see cref="IBaseEditModel"/>
        /// </summary>
        [Parameter]
        public IBaseEditModel IBaseEditModel { get; set; }
        /// <summary>
        /// Event callback for On discard
        /// </summary>
        [Parameter]
        public Action OnDiscard { get; set; }

        /// <summary>
        /// The tracker this component is subscribed to, kept so the same instance can be
        /// unsubscribed after the model changes or the component goes away.
        /// </summary>
        IChangeTracker tracker;

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (this.tracker != null && this.tracker.HasChanges)
            {
                builder.AddMarkupContent(0, "<small class=\"text-warning align-self-center\">\n        UnSaved Changes!\n    </small>\n    ");
                builder.OpenElement(1, "span");
                builder.AddAttribute(2, "class", "align-self-center");
                builder.OpenElement(3, "button");
                builder.AddAttribute(4, "class", "btn btn-sm");
                // The button click runs Discard.
                builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.Discard));
                builder.AddAttribute(6, "type", "button");
                builder.AddContent(7, "Discard");
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <inheritdoc/>
        protected override void OnParametersSet()
        {
            if (this.tracker != null)
            {
                // Unsubscribing first keeps repeated parameter sets from stacking handlers, and it
                // releases the tracker of a previously bound model.
                this.tracker.Changed -= this.StateHasChanged;
            }
            if (this.IBaseEditModel == null)
            {
                this.tracker = null;
            }
            else
            {
                if (this.IBaseEditModel.ChangeTracker == null)
                {
                    // A model without a tracker gets a new ChangeTracker attached, so a tracker
                    // always exists to subscribe to.
                    this.IBaseEditModel.AttachTracker(new ChangeTracker());
                }
                this.tracker = this.IBaseEditModel.ChangeTracker;
                this.tracker.Changed += this.StateHasChanged;
            }
        }

        /// <summary>
        /// Discard the changes
        /// </summary>
        public void Discard()
        {
            if (this.tracker != null)
            {
                // After a discard this component stops re-rendering on tracker changes until the
                // next OnParametersSet subscribes again.
                this.tracker.Changed -= this.StateHasChanged;
            }
            this.OnDiscard?.Invoke();
        }


        /// <inheritdoc/>
        public void Dispose()
        {
            if (this.tracker != null)
            {
                this.tracker.Changed -= this.StateHasChanged;
            }
        }
    }
}
