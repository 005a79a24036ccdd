/*
 * Adds an element to a named group in the active model, creating the group when no group of that
 * name is found, and writes the group to file. The description is used only when the group is
 * created. Members are added with TransformPropagateBoth forward propagation.
 */
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;

namespace CSTools
{
    public static class NamedGroups
    {
        public static NamedGroup AddToNamedGroup(this Element ele, string groupName, string description)
        {
            DgnModel activeModel = Session.Instance.GetActiveDgnModel();
            NamedGroupCollection group_collection = new NamedGroupCollection(activeModel);
            NamedGroup ensemble = group_collection.FindByName(groupName);
            if (ensemble == null)
            {
                NamedGroupFlags isMutable = new NamedGroupFlags();
                ensemble = new NamedGroup(groupName, description, isMutable, activeModel);
            }

            NamedGroupMemberFlags memberFlags = new NamedGroupMemberFlags() { ForwardPropagate = NamedGroupPropagationFlags.TransformPropagateBoth };
            ensemble.AddMember(ele.ElementId, activeModel, memberFlags);
            ensemble.WriteToFile(true);
            return ensemble;
        }

    }
}
