/*
 * Bundles, as init-only properties set once at construction, a method-caller action, a base flag,
 * a selection callback and nullable variable types.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Models
{
	public class MethodCallerEditorContext
	{
		public MethodCallerAction MethodCallerAction { get; init; }
		public bool IsBaseMethodCaller {get;init;}
		public EventCallback<MethodAction> OnMethodActionSelect { get; init; }
		public List<ActionVariableTypes?> MethodTypes { get; init; }
	}
}
