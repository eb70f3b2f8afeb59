using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using valrarix;

namespace CoreNET
{
    /// <summary>
    /// Support class for special device configuration commands.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class DeviceCmdList : NativeCmdListBase
    {
        #region Member functions
        /// <summary>
        /// Delete all commands from the list and load all commands
        /// from the file.
        /// </summary>
        [CLSCompliant(false)]
        public unsafe uint LoadCommands(string filePath)
        {
            // A missing native object or a null path returns this fixed error code instead of a
            // native result.
            if (HasValidPtr() && (null != filePath))
            {
                IntPtr nativeFilePath = Marshal.StringToHGlobalUni(filePath);
                char* pNativeFilePath = (char*)nativeFilePath.ToPointer();

                uint errCode = CDeviceCmdList_LoadCommands(
                    GetNativePtr(),
                    pNativeFilePath);

                Marshal.FreeHGlobal(nativeFilePath);

                // The native error code is returned unchanged, including 0.
                return errCode;
            }
            else
            {
                return valrarix.ErrorTexts.FAILED;
            }
        }

        /// <summary>
        /// Board type of the board whose detected title is given; null if none.
        /// </summary>
        public unsafe string GetBoardTypeName(string title)
        {
            return HasValidPtr() ? CDeviceCmdList_BoardTypeName(GetNativePtr(), title) : null;
        }

        /// <summary>
        /// Configuration names of a board type; null for an unknown board.
        /// </summary>
        public unsafe List<string> GetBoardConfigurations(string board)
        {
            return HasValidPtr() ? CDeviceCmdList_BoardConfigurations(GetNativePtr(), board) : null;
        }

        /// <summary>
        /// New commands of a board's configuration; null for an unknown board or configuration.
        /// </summary>
        public unsafe List<DeviceCommand> GetBoardConfigCommands(string board, string config)
        {
            IntPtr[] cmds = HasValidPtr() ? CDeviceCmdList_BoardConfigCommands(GetNativePtr(), board, config) : null;
            if (cmds == null)
            {
                return null;
            }
            List<DeviceCommand> list = new List<DeviceCommand>();
            foreach (IntPtr cmd in cmds)
            {
                list.Add(new DeviceCommand((CDeviceCommand*)cmd));
            }
            return list;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null when there is no native list. Otherwise a managed copy of the native text.
        /// </summary>
        public unsafe string ConfigVersion
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCmdList_ConfigVersion(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Board types of the loaded file; null when there is no native list.
        /// </summary>
        public unsafe List<string> AllBoardTypes
        {
            get
            {
                return HasValidPtr() ? CDeviceCmdList_BoardTypes(GetNativePtr()) : null;
            }
        }
        #endregion
    }
}
