/*
 * Holds one project data set taken from a native tagDeviceModuleDataSelect record: description,
 * file names, identity strings, accepted flags, CRC values and the selected parameter values. The
 * record overload reads the text and flags, loads the CRC block, and then walks the parameter list
 * twice, once to count and once to fill. Copy makes a detached copy of another data set with new
 * arrays and new parameter items.
 */
using System;

namespace SCTL
{
	[Serializable]
	public class ProjectDataSet
	{
		public string m_Description;
		public string m_ProjectFileName;
		public string m_ParamFileName;
		public string m_UUID;
		public string m_Password;
		public string m_UserName;
		public string m_SerialNumber;
		public string m_Manufacturer;
		public string m_DeviceName;
		public string m_DeviceId;
		public string m_ModuleName;
		public string m_ModuleId;
		public Int32 m_BusAddress;
		public bool m_ManufacturerAccepted;
		public bool m_DeviceAccepted;
		public bool m_ModuleAccepted;
		public bool m_BusAddressAccepted;
		public UInt16 m_DataSetVersion;
		public UInt32[] m_CrcValues;
		public bool[] m_CrcValuesValid;
		public ProjectParamItem[] m_Parameters;

		/// <summary>
		/// Reads the CRC table. The count is a 16-bit value at +16974686, the values are 4-byte
		/// entries from +16974688 and the valid flags are single bytes from +16974768. For example,
		/// i = 2 reads its value at +16974696 and its flag at +16974770.
		/// </summary>
		unsafe internal void Load(T_SCTL_DEVICE_SET* native)
		{
			uint i;
			m_CrcValues = null;
			m_CrcValuesValid = null;

			m_CrcValues = new UInt32[*(UInt16*)((IntPtr)native+16974686)];
			m_CrcValuesValid = new bool[*(UInt16*)((IntPtr)native + 16974686)];
			for (i = 0; i < *(UInt16*)((IntPtr)native + 16974686); i++)
			{
				this.m_CrcValues[i] = (UInt32)(*(Int32*)((IntPtr)native+16974688+(int)(i*4)));
				this.m_CrcValuesValid[i] = (*(byte*)((IntPtr)native+16974768+(int)i) != 0);
			}
		}

		/// <summary>
		/// Reads header strings and flags at fixed offsets. The data-set version is the first
		/// 16-bit value of the record.
		/// </summary>
		unsafe internal bool Load(tagDeviceModuleDataSelect* native)
		{
			uint i;
			tagListParam* pParam;

			// Load datasets
			this.m_Description = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 2));
			this.m_ProjectFileName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 262));
			this.m_ParamFileName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 518));
			this.m_UUID = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 774));
			this.m_UserName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 812));
			this.m_Password = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 828));
			this.m_SerialNumber = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 844));
			this.m_Manufacturer = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 877));
			this.m_DeviceName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1070));
			this.m_DeviceId = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1150));
			this.m_ModuleName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1212));
			this.m_ModuleId = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1292));
			this.m_BusAddress = *(Int32*)((IntPtr)native + 1352);
			this.m_ManufacturerAccepted = (*(byte*)((IntPtr)native + 989) != 0);
			this.m_DeviceAccepted = (*(byte*)((IntPtr)native + 1182) != 0);
			this.m_ModuleAccepted = (*(byte*)((IntPtr)native + 1348) != 0);
			this.m_BusAddressAccepted = (*(byte*)((IntPtr)native + 1204) != 0);
			this.m_DataSetVersion = *(UInt16*)native;

			// Load crc
			Load((T_SCTL_DEVICE_SET*)((IntPtr)native+1386));

			// Calculate number of params
			pParam = *(tagListParam**)((IntPtr)native + 1380);
			// First pass: the loop counts parameters by following each one's next pointer at +1340
			// until it reaches null.
			for (i = 0; pParam != null; i++)
			{
				pParam = *(tagListParam**)((IntPtr)pParam + 1340);
			}
			// With no parameters, i is 0 and this makes an empty array, so m_Parameters is never
			// null after this Load.
			m_Parameters = new ProjectParamItem[i];

			// Load params
			if (i > 0)
			{
				if (m_Parameters != null)
				{
					i = 0;
					// Second pass: it starts again at the list head at +1380, and the index runs
					// over the same entries the count found.
					pParam = *(tagListParam**)((IntPtr)native + 1380);
					while (pParam != null)
					{
						this.m_Parameters[i] = new ProjectParamItem();
						this.m_Parameters[i].Load(pParam);
						pParam = *(tagListParam**)((IntPtr)pParam + 1340);
						i++;
					}
				}
			}

			// Returns true on every path that reaches this point.
			return true;
		}

		/// <summary>
		/// Strings are copied by reference, while the CRC arrays and each ProjectParamItem are made
		/// new, so later element changes to source do not show up here. Source must already hold
		/// the CRC and parameter arrays, as it does after Load.
		/// </summary>
		public void Copy(ProjectDataSet source)
		{
			this.m_Description = source.m_Description;
			this.m_ProjectFileName = source.m_ProjectFileName;
			this.m_ParamFileName = source.m_ParamFileName;
			this.m_UUID = source.m_UUID;
			this.m_UserName = source.m_UserName;
			this.m_Password = source.m_Password;
			this.m_SerialNumber = source.m_SerialNumber;
			this.m_Manufacturer = source.m_Manufacturer;
			this.m_DeviceName = source.m_DeviceName;
			this.m_DeviceId = source.m_DeviceId;
			this.m_ModuleName = source.m_ModuleName;
			this.m_ModuleId = source.m_ModuleId;
			this.m_BusAddress = source.m_BusAddress;
			this.m_ManufacturerAccepted = source.m_ManufacturerAccepted;
			this.m_DeviceAccepted = source.m_DeviceAccepted;
			this.m_ModuleAccepted = source.m_ModuleAccepted;
			this.m_BusAddressAccepted = source.m_BusAddressAccepted;
			this.m_DataSetVersion = source.m_DataSetVersion;
			this.m_CrcValues = new UInt32[source.m_CrcValues.Length];
			this.m_CrcValuesValid = new bool[source.m_CrcValuesValid.Length];
			// The loop length comes from m_CrcValues alone, so both CRC arrays are expected to be
			// the same length, as Load makes them.
			for (int i = 0; i < source.m_CrcValues.Length; i++)
			{
				this.m_CrcValues[i] = source.m_CrcValues[i];
				this.m_CrcValuesValid[i] = source.m_CrcValuesValid[i];
			}
			this.m_Parameters = new ProjectParamItem[source.m_Parameters.Length];
			for (int i = 0; i < source.m_Parameters.Length; i++)
			{
				this.m_Parameters[i] = new ProjectParamItem();
				this.m_Parameters[i].Copy(source.m_Parameters[i]);
			}
		}
	};
}
