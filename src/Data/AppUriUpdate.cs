/*
 * UriInfo describes a place in the editor as an entity type, an entity name and an optional list
 * of layers, and joins them into a slash-separated path. AppUriUpdate is an event hub with one
 * event per editor area. A caller passes a UriInfo to the matching Invoke method, and every
 * subscriber of that event receives the same instance. Nothing here reads PushToStack or
 * StateHasChanged; they only ride along to the subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Silver.Blazor.Editor.Data.UriInfo;

namespace Silver.Blazor.Editor.Data
{
    public class UriInfo
    {
        public UriInfo(bool pushToStack, bool stateHasChanged, UriEntityType entityType, string entityName, List<string> layers)
        {
            PushToStack = pushToStack;
            StateHasChanged = stateHasChanged;
            EntityName = entityName;
            EntityType = entityType;
            Layers = layers;
        }
        public bool PushToStack { get; set; }
        public bool StateHasChanged { get; set; }
        public UriEntityType EntityType { get; set; }
        public string EntityName { get; set; }
        public List<string> Layers { get; set; }
        public string UriPath
        {
            get
            {
                // The enum member name comes first. For example, BusinessEntities with "Order" and
                // layers ["Fields","Id"] gives "BusinessEntities/Order/Fields/Id". Null Layers
                // gives "BusinessEntities/Order", but an empty list leaves a trailing slash.
                string uriPath = EntityType.ToString()+"/" + EntityName;
                if (Layers != null)
                    uriPath+= "/" + string.Join("/", Layers);
                return uriPath;
            }
            
        }
        public enum UriEntityType
        {
            BaseEntities, BusinessEntities, BusinessControllers, Lookups, CopyActions, BasementCalls, Buildings
        }
    }
    public class AppUriUpdate : IAppUriUpdate
    {
        public event Action<UriInfo> ControllerUriUpdate;
        public event Action<UriInfo> BSEUriUpdate;
        public event Action<UriInfo> BSEListUriUpdate;
        public event Action<UriInfo> BaseEntityUriUpdate;
        public event Action<UriInfo> LookupUriUpdate;

        public void InvokeControllerUriUpdate(UriInfo uri)
        {

            // With no subscribers this does nothing. Handlers run synchronously in subscription
            // order, and if one throws, the later ones are skipped.
            ControllerUriUpdate?.Invoke(uri);
        }

        public void InvokeBSEUriUpdate(UriInfo uri)
        {

            BSEUriUpdate?.Invoke(uri);
        }

        public void InvokeBSEListUriUpdate(UriInfo uri)
        {

            BSEListUriUpdate?.Invoke(uri);
        }

        public void InvokeBaseEntityUriUpdate(UriInfo uri)
        {

            BaseEntityUriUpdate?.Invoke(uri);
        }

        public void InvokeLookupUriUpdate(UriInfo uri)
        {

            LookupUriUpdate?.Invoke(uri);
        }
    }
}
