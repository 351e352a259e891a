using System.Runtime.Serialization;
using Newtonsoft.Json;
using Silver.Models.EditModel;

namespace Silver.Models.Template
{
    /// <summary>
    /// The borders of an element: width, style and colour per side (or for all sides) and the corner radii.
    /// Every change of a value, here or in one of its sizings, tells the change tracker.
    /// </summary>
    public class Bordering : IBaseEditModel
    {
        private ChangeTracker tracker = new ChangeTracker();
        private Sizing top, left, right, bottom, all, radius, radiusLT, radiusRT, radiusLB, radiusRB;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bordering"/> class with empty sizings and no changes.
        /// </summary>
        public Bordering()
        {
            Top = new Sizing();
            Left = new Sizing();
            Right = new Sizing();
            Bottom = new Sizing();
            All = new Sizing();
            Radius = new Sizing();
            RadiusLT = new Sizing();
            RadiusRT = new Sizing();
            RadiusLB = new Sizing();
            RadiusRB = new Sizing();
            tracker = new ChangeTracker();
        }

        /// <summary>
        /// Gets the CSS border styles.
        /// </summary>
        public static IReadOnlyList<string> BorderStyles { get; } = new[] { "solid", "dashed", "dotted", "double", "groove", "ridge", "inset", "outset", "none", "hidden" };

        /// <summary>Gets or sets the top border.</summary>
        public Sizing Top { get => top; set => SetSizing(ref top, value); }

        /// <summary>Gets or sets the left border.</summary>
        public Sizing Left { get => left; set => SetSizing(ref left, value); }

        /// <summary>Gets or sets the right border.</summary>
        public Sizing Right { get => right; set => SetSizing(ref right, value); }

        /// <summary>Gets or sets the bottom border.</summary>
        public Sizing Bottom { get => bottom; set => SetSizing(ref bottom, value); }

        /// <summary>Gets or sets the border of all sides, used instead of the sides when its value is not 0.</summary>
        public Sizing All { get => all; set => SetSizing(ref all, value); }

        /// <summary>Gets or sets the radius of all corners, used instead of the corners when its value is not 0.</summary>
        public Sizing Radius { get => radius; set => SetSizing(ref radius, value); }

        /// <summary>Gets or sets the top-left radius.</summary>
        public Sizing RadiusLT { get => radiusLT; set => SetSizing(ref radiusLT, value); }

        /// <summary>Gets or sets the top-right radius.</summary>
        public Sizing RadiusRT { get => radiusRT; set => SetSizing(ref radiusRT, value); }

        /// <summary>Gets or sets the bottom-left radius.</summary>
        public Sizing RadiusLB { get => radiusLB; set => SetSizing(ref radiusLB, value); }

        /// <summary>Gets or sets the bottom-right radius.</summary>
        public Sizing RadiusRB { get => radiusRB; set => SetSizing(ref radiusRB, value); }

        /// <inheritdoc/>
        [JsonIgnore]
        public IChangeTracker ChangeTracker => tracker;

        /// <inheritdoc/>
        public void AttachTracker(ChangeTracker tracker)
        {
            this.tracker = tracker ?? new ChangeTracker();
        }

        /// <summary>
        /// Builds the CSS declarations of the borders and radii.
        /// </summary>
        /// <returns>The declarations, for example "border: 1px solid #000000; border-radius: 4px;".</returns>
        public string GetStyleString()
        {
            var declarations = new List<string>();
            if (All.Value != 0)
            {
                declarations.Add(Border("border", All));
            }
            else
            {
                AddIfSet(declarations, "border-top", Top, Border);
                AddIfSet(declarations, "border-right", Right, Border);
                AddIfSet(declarations, "border-bottom", Bottom, Border);
                AddIfSet(declarations, "border-left", Left, Border);
            }

            if (Radius.Value != 0)
            {
                declarations.Add(Length("border-radius", Radius));
            }
            else
            {
                AddIfSet(declarations, "border-top-left-radius", RadiusLT, Length);
                AddIfSet(declarations, "border-top-right-radius", RadiusRT, Length);
                AddIfSet(declarations, "border-bottom-right-radius", RadiusRB, Length);
                AddIfSet(declarations, "border-bottom-left-radius", RadiusLB, Length);
            }
            return string.Join(" ", declarations);
        }

        private static void AddIfSet(List<string> declarations, string name, Sizing sizing, Func<string, Sizing, string> format)
        {
            if (sizing.Value != 0)
            {
                declarations.Add(format(name, sizing));
            }
        }

        private static string Border(string name, Sizing sizing)
        {
            string style = string.IsNullOrEmpty(sizing.BorderStyle) ? "solid" : sizing.BorderStyle;
            return $"{name}: {string.Join(" ", new[] { sizing.ToCss(), style, sizing.Color }.Where(x => !string.IsNullOrEmpty(x)))};";
        }

        private static string Length(string name, Sizing sizing) => $"{name}: {sizing.ToCss()};";

        private void SetSizing(ref Sizing field, Sizing value)
        {
            if (ReferenceEquals(field, value))
            {
                return;
            }
            if (field != null)
            {
                field.Changed -= OnSizingChanged;
            }
            field = value ?? new Sizing();
            field.Changed += OnSizingChanged;
            tracker.MarkChanged();
        }

        private void OnSizingChanged() => tracker.MarkChanged();

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            tracker = new ChangeTracker();
        }
    }
}
