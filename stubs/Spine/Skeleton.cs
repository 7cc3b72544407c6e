// Stand-in for the Spine runtime's Skeleton, Slot and Attachment: the skin and the slot attachments as plain state.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Skeleton(SkeletonData data)
        {
            if (data == null)
            {
                throw new System.ArgumentNullException("data");
            }
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        public Skin Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            SetSkin(Data.FindSkin(skinName));
        }

        public void SetSkin(Skin newSkin)
        {
            Skin = newSkin;
        }

        public void SetToSetupPose()
        {
            SetSlotsToSetupPose();
        }

        /// <summary>
        /// The placeholder setup pose has no attachments, so this clears every slot.
        /// </summary>
        public void SetSlotsToSetupPose()
        {
            foreach (Slot slot in slots.Values)
            {
                slot.Attachment = null;
            }
        }

        /// <summary>
        /// A null or empty attachment name clears the slot.
        /// </summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            if (slotName == null)
            {
                throw new System.ArgumentNullException("slotName");
            }
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot))
            {
                slot = new Slot(slotName);
                slots.Add(slotName, slot);
            }
            slot.Attachment = string.IsNullOrEmpty(attachmentName) ? null : new Attachment(attachmentName);
        }

        /// <summary>
        /// Slots exist once something has been attached to them; null otherwise.
        /// </summary>
        public Slot FindSlot(string slotName)
        {
            Slot slot;
            slots.TryGetValue(slotName, out slot);
            return slot;
        }
    }

    public class Slot
    {
        public Slot(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Attachment Attachment { get; set; }
    }

    public class Attachment
    {
        public Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
