/*
 * Keeps the list of pool buffer objects and exposes it both to automation clients and to
 * property-grid style add and remove. Each explicit interface member follows one pattern: it
 * re-dispatches through m_STAInvoker when InvokeRequired is set, and otherwise calls the matching
 * public member inside an AutomationFlag scope. Add and Remove also check the ConfigurationAllowed
 * slot of the AppDomain first. The public Add and Remove keep each buffer's
 * AddPoolBuffer/RemovePoolBuffer registration in step with list membership and raise ListChanged.
 * UpdatePoolBuffers merges info records into the list without raising that event.
 */
namespace torneTec.PlatformObjects.FlexRaySettings
{
    using torneTec.Common.Automation;
    using torneTec.Common.Types.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects;
    using torneTec.PlatformObjects.FlexRay;
    using torneTec.Visualization.PropertyGrid;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true), ComDefaultInterface(typeof(IPmXCPonFlexRayPoolBuffers)), LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    public class PmXCPonFlexRayPoolBuffers : List<PmXCPonFlexRayPoolBuffer>, IPmXCPonFlexRayPoolBuffers, IPropertyGridBaseList, IProvideAdd, IProvideRemove, INotifyListChanged
    {
        /// <summary>
        /// Passed to every buffer created here and to the identifier range check.
        /// </summary>
        private DeviceExtensionBase m_BasePlatform;
        private STAInvoker m_STAInvoker = new STAInvoker();

        public PmXCPonFlexRayPoolBuffers(DeviceExtensionBase basePlatform)
        {
            this.m_BasePlatform = basePlatform;
        }

        /// <summary>
        /// Read-only access, so there is no configuration gate, unlike Add and Remove.
        /// </summary>
        IEnumerator IPmXCPonFlexRayPoolBuffers.GetEnumerator()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> method = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.GetEnumerator");
                return this.m_STAInvoker.Call<IEnumerator>(method);
            }
            using (new AutomationFlag(true))
            {
                return this.GetEnumerator();
            }
        }

        IPmXCPonFlexRayPoolBuffer IPmXCPonFlexRayPoolBuffers.Add()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer> method = (STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.Add");
                return this.m_STAInvoker.Call<IPmXCPonFlexRayPoolBuffer>(method);
            }
            using (new AutomationFlag(true))
            {
                // A false flag with a string message refuses the add before any buffer is created.
                object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (((data != null) && (data.Length == 2)) && (data[0] is bool))
                {
                    if (!((bool)data[0]))
                    {
                        string message = data[1] as string;
                        if (message != null)
                        {
                            throw new InvalidOperationException(message);
                        }
                    }
                }
                return this.Add();
            }
        }

        void IPmXCPonFlexRayPoolBuffers.Remove(object Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid<object> method = (STAInvoker.STACallWrapperVoid<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<object>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.Remove");
                this.m_STAInvoker.Call<object>(method, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (((data != null) && (data.Length == 2)) && (data[0] is bool))
                    {
                        if (!((bool)data[0]))
                        {
                            string message = data[1] as string;
                            if (message != null)
                            {
                                throw new InvalidOperationException(message);
                            }
                        }
                    }
                    // Resolves to the public Remove(object), which accepts a buffer instance or a
                    // position.
                    this.Remove(Index);
                }
            }
        }

        IPmXCPonFlexRayPoolBuffer IPmXCPonFlexRayPoolBuffers.Item(object Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object> method = (STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.Item");
                return this.m_STAInvoker.Call<IPmXCPonFlexRayPoolBuffer, object>(method, Index);
            }
            using (new AutomationFlag(true))
            {
                // Resolves to the public Item(object), so index conversion rules and exceptions
                // come from there.
                return this.Item(Index);
            }
        }

        IPmXCPonFlexRayPoolBuffer IPmXCPonFlexRayPoolBuffers.ItemByBufferIdentifier(object Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object> method = (STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffer, object>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.ItemByBufferIdentifier");
                return this.m_STAInvoker.Call<IPmXCPonFlexRayPoolBuffer, object>(method, Index);
            }
            using (new AutomationFlag(true))
            {
                return this.ItemByBufferIdentifier(Index);
            }
        }

        int IPmXCPonFlexRayPoolBuffers.Count
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> method = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffers.get_Count");
                    return this.m_STAInvoker.Call<int>(method);
                }
                using (new AutomationFlag(true))
                {
                    return this.Count;
                }
            }
        }

        /// <summary>
        /// Merges records by FLX_BUF_ID. An unknown id appends a new buffer built from the record,
        /// and a known id has its channel, cycle repetition, DAQ assignment, length, offset and
        /// slot id overwritten in place. Buffers whose id is absent from PoolBufferList stay in the
        /// list, and no ListChanged is raised. Example: ids {1,4} merged with records {4,7} gives
        /// {1,4,7}, with 4 updated.
        /// </summary>
        public void UpdatePoolBuffers(List<FlexRayPoolBufferInfo> PoolBufferList)
        {
            foreach (FlexRayPoolBufferInfo info in PoolBufferList)
            {
                if (!this.Contains(info.FLX_BUF_ID))
                {
                    // Uses base.Add directly, so unlike Add() no AddPoolBuffer call is made for
                    // records that come from this list.
                    base.Add(new PmXCPonFlexRayPoolBuffer(info, this.m_BasePlatform, this));
                }
                else
                {
                    // Contains only tells that the id exists; this second linear scan finds the
                    // entry. The break stops at the first match, so a later buffer with the same
                    // id is left unchanged.
                    for (int i = 0; i < base.Count; i++)
                    {
                        if (this[i].BufferIdentifier == info.FLX_BUF_ID)
                        {
                            this[i].UpdateChannel(info.FLX_CHANNEL);
                            this[i].UpdateCycleRepetition(info.CYCLE_REPETITION);
                            this[i].UpdateDAQ(info.PACKET_ASSIGNMENT_TYPE);
                            this[i].UpdateLength(info.MAX_FLX_LEN_BUF_x);
                            this[i].UpdateOffset(info.OFFSET);
                            this[i].UpdateSlotID(info.FLX_SLOT_ID);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by BufferIdentifier. The foreach binds to the GetEnumerator declared in
        /// this class, so elements arrive through GenericEnumeratorWrapper and are cast back.
        /// </summary>
        public bool Contains(int BufferId)
        {
            foreach (PmXCPonFlexRayPoolBuffer buffer in this)
            {
                if (buffer.BufferIdentifier == BufferId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Re-declares List.Capacity with Browsable(false) so property browsers leave it out; get
        /// and set pass straight through.
        /// </summary>
        [Browsable(false)]
        public int Capacity
        {
            get
            {
                return base.Capacity;
            }
            set
            {
                base.Capacity = value;
            }
        }

        public PmXCPonFlexRayPoolBuffer Add()
        {
            // The new buffer is created with this collection as its parent, the same as buffers
            // added by UpdatePoolBuffers.
            PmXCPonFlexRayPoolBuffer buffer = new PmXCPonFlexRayPoolBuffer(this.m_BasePlatform, this);
            if (buffer != null)
            {
                base.Add(buffer);
                // The buffer registers its own info right after joining the list, so membership
                // and registration change together.
                buffer.AddPoolBuffer(buffer.GetFlexRayPoolBufferInfo());
                if (this.ListChanged != null)
                {
                    this.ListChanged(this, EventArgs.Empty);
                }
                // Count - 1 is the buffer just appended, because base.Add puts it at the end.
                return this.Item((object)(base.Count - 1));
            }
            return null;
        }

        /// <summary>
        /// Hides List.GetEnumerator and hands out a non-generic enumerator, which the automation
        /// path and the foreach loops here use.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new GenericEnumeratorWrapper(base.GetEnumerator());
        }

        public PmXCPonFlexRayPoolBuffer Item(object Index)
        {
            try
            {
                // Any IConvertible index is converted to int, so 2.0 and "2" both select this[2].
                // Only InvalidCastException becomes ArgumentException; an unparsable string or an
                // out-of-range position surfaces as the conversion's or the indexer's own
                // exception.
                int index = (int)Convert.ChangeType(Index, typeof(int));
                return this[index];
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }
        }

        public PmXCPonFlexRayPoolBuffer ItemByBufferIdentifier(object Index)
        {
            // Looks up by identifier, not position. The argument is range-checked to 0..255 first,
            // and the first buffer with that identifier is returned.
            int bufferIdentifier = FlexRayRangeCheckHelper.DoIntRangeCheck(Index, 0, 0xff, this.m_BasePlatform);
            foreach (PmXCPonFlexRayPoolBuffer buffer in this)
            {
                if (buffer.BufferIdentifier == bufferIdentifier)
                {
                    return buffer;
                }
            }
            // No buffer carries that identifier.
            return null;
        }

        public void Remove(object index)
        {
            PmXCPonFlexRayPoolBuffer buffer = null;
            // A non-convertible object is taken only if its runtime type is exactly
            // PmXCPonFlexRayPoolBuffer. Anything else leaves buffer null, so nothing is removed,
            // but ListChanged still fires below.
            if (TypeCode.Object == Convert.GetTypeCode(index))
            {
                if (typeof(PmXCPonFlexRayPoolBuffer) == index.GetType())
                {
                    buffer = (PmXCPonFlexRayPoolBuffer)index;
                }
            }
            else
            {
                try
                {
                    // Numeric positions follow the same conversion rules as Item(object).
                    int position = (int)Convert.ChangeType(index, typeof(int));
                    buffer = this[position];
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException();
                }
            }
            if (buffer != null)
            {
                // Unregisters before leaving the list, the reverse of Add's order.
                buffer.RemovePoolBuffer(buffer.GetFlexRayPoolBufferInfo());
                base.Remove(buffer);
                buffer = null;
            }
            // Raised even when no buffer matched, so listeners may refresh without any change.
            if (this.ListChanged != null)
            {
                this.ListChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same element as the indexer, typed object; a bad position throws from the indexer.
        /// </summary>
        public object Item(int index)
        {
            return this[index];
        }

        [Browsable(false)]
        public Type ListItemType
        {
            get
            {
                return typeof(PmXCPonFlexRayPoolBuffer);
            }
        }

        void IProvideAdd.Add()
        {
            // The returned buffer is discarded; callers only need the side effects of Add().
            this.Add();
        }

        void IProvideRemove.Remove(int index)
        {
            // Boxing the int sends it through the numeric branch of Remove(object).
            this.Remove((object)index);
        }

        /// <summary>
        /// Raised only by Add and Remove, always with EventArgs.Empty.
        /// </summary>
        public event EventHandler ListChanged;
    }
}
