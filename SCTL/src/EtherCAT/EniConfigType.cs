/*
 * Copies an EtherCAT network configuration from a native ECC_EniConfig record into serializable
 * managed classes: one master block and an array of slaves, each with its identity data and its
 * CoE init commands. EniConfigType.Load is the only entry point. It reads every field at a fixed
 * byte offset, either from the native record or from a slave element, and uses NativeHelpers for
 * strings, vector counts and element addresses. The native record must stay valid and unchanged
 * while Load runs, because every access goes back to it.
 */
using System;
using Scripting;

namespace EtherCAT
{
	/// <summary>
	/// Master texts, filled only by EniConfigType.Load.
	/// </summary>
	[Serializable]
	public class EniMasterInfo
	{
		// Master
		public string m_Name;
		public string m_Destination;
		public string m_Source;
		public string m_EtherType;
	};

	/// <summary>
	/// Identity and addressing of one slave, read from one element of the native slave vector.
	/// </summary>
	[Serializable]
	public class EniSlaveInfo
	{
		// SlaveInfo
		public string m_Name;
		public int m_PhysAddr;
		public int m_AutoIncAddr;
		public string m_Physics;
		public int m_VendorId;
		public int m_ProductCode;
		public int m_RevisionNo;
		public int m_SerialNo;
		public string m_ProductRevision;
	};

	/// <summary>
	/// One CoE init command of a slave; Load fills exactly one per slave.
	/// </summary>
	[Serializable]
	public class EniSlaveMailboxCoEInitCmd
	{
		// InitCmds
		public string m_Comment;
		public int m_Index;
		public int m_SubIndex;
		public string m_Data;
		public bool m_CompleteAccess;
	};

	[Serializable]
	public class EniConfigSlave
	{
		public EniSlaveInfo m_SlaveInfo;
		public EniSlaveMailboxCoEInitCmd[] m_InitCmd;
	};

	[Serializable]
	public class EniConfigType
	{
		public EniMasterInfo m_MasterInfo;
		public EniConfigSlave[] m_Slaves;

		/// <summary>
		/// Load overwrites m_MasterInfo every time, but sets m_Slaves only when the native vector
		/// holds slaves. With an empty vector, m_Slaves keeps its earlier value, for example null
		/// on a new object.
		/// </summary>
		unsafe internal void Load(ECC_EniConfig* native)
		{
			// Master
			{
				m_MasterInfo = new EniMasterInfo();
				// The master's four texts start at offsets 0, 28, 56 and 84. ConvertString reads
				// each one as a NUL-terminated ANSI string at that address.
				m_MasterInfo.m_Name = NativeHelpers.ConvertString((std.basic_string*)native);
				m_MasterInfo.m_Destination = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)native + 28));
				m_MasterInfo.m_Source = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)native + 56));
				m_MasterInfo.m_EtherType = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)native + 84));
			}

			// Slaves
			if (NativeHelpers.GetCount((std.vector*)((IntPtr)native + 112)) > 0)
			{
				// Init return array
				m_Slaves = new EniConfigSlave[NativeHelpers.GetCount((std.vector*)((IntPtr)native + 112))];

				// Each pass asks GetCount and GetElement again. Element i is the slave record at
				// m_pFirst plus i element sizes.
				for (uint i = 0; i < NativeHelpers.GetCount((std.vector*)((IntPtr)native + 112)); i++)
				{
					// Create new object
					m_Slaves[i] = new EniConfigSlave();

					// Load Slave Info
					m_Slaves[i].m_SlaveInfo = new EniSlaveInfo();
					{
						m_Slaves[i].m_SlaveInfo.m_Name     = NativeHelpers.ConvertString((std.basic_string*)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i));
						// Integer fields are read as 4-byte ints at offsets 28, 32 and 64 to 76 of
						// the slave element. The string fields of the same element start at 0, 36
						// and 80.
						m_Slaves[i].m_SlaveInfo.m_PhysAddr = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 28);
						m_Slaves[i].m_SlaveInfo.m_AutoIncAddr = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 32);
						m_Slaves[i].m_SlaveInfo.m_Physics  = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i)+36));
						m_Slaves[i].m_SlaveInfo.m_VendorId = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 64);
						m_Slaves[i].m_SlaveInfo.m_ProductCode = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 68);
						m_Slaves[i].m_SlaveInfo.m_RevisionNo = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 72);
						m_Slaves[i].m_SlaveInfo.m_SerialNo = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 76);
						m_Slaves[i].m_SlaveInfo.m_ProductRevision = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 80));
					}

					// Init return array
					m_Slaves[i].m_InitCmd = new EniSlaveMailboxCoEInitCmd[1];

					// Load Init cmds
					for (uint j = 0; j < 1; j++)
					{
						// Only index 0 is read. The command block starts 108 bytes into the slave
						// element, and the offset formula adds j * 104 bytes per command.
						m_Slaves[i].m_InitCmd[j] = new EniSlaveMailboxCoEInitCmd();
						{
							// For j = 0 the fields lie at these offsets from the slave element:
							// 136 for the comment, 172 and 176 for index and subindex, 180 for the
							// data and 208 for the complete-access byte.
							m_Slaves[i].m_InitCmd[j].m_Comment      = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 108+(int)(j * 104) + 28));
							m_Slaves[i].m_InitCmd[j].m_Index        = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 108+(int)(j * 104) + 64);
							m_Slaves[i].m_InitCmd[j].m_SubIndex     = *(int*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 108+(int)(j * 104) + 68);
							m_Slaves[i].m_InitCmd[j].m_Data         = NativeHelpers.ConvertString((std.basic_string*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 108 + (int)(j * 104) + 72));
							// Any non-zero byte counts as true.
							m_Slaves[i].m_InitCmd[j].m_CompleteAccess = (*(byte*)((IntPtr)NativeHelpers.GetElement((std.vector*)((IntPtr)native + 112), i) + 108 + (int)(j * 104) + 100) != 0);
						}
					}
				}
			}
		}
	};

}
