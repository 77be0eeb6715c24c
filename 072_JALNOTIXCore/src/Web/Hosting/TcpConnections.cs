/*
 * Lists the machine's TCP connections and listeners by calling the Windows IP Helper API directly
 * and converting each native row into a TcpConnectionInformation. GetAllTcpConnections queries the
 * IPv4 table with GetTcpTable and then the IPv6 table with GetExtendedTcpTable. Each time it asks
 * for the needed size, allocates unmanaged memory through SafeLocalFree, walks the rows and frees
 * the buffer. GetAll is the public entry and returns the combined list, IPv4 rows first.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace JALNOTIX.Core.Web.Hosting {
    public static class TcpConnections {

        /// <summary>
        /// Values are passed to GetExtendedTcpTable as the table class, so their positions must
        /// match the native enumeration. Only the owner-PID-all value is used here.
        /// </summary>
        private enum TcpTableClass {
            TcpTableBasicListener,
            TcpTableBasicConnections,
            TcpTableBasicAll,
            TcpTableOwnerPidListener,
            TcpTableOwnerPidConnections,
            TcpTableOwnerPidAll,
            TcpTableOwnerModuleListener,
            TcpTableOwnerModuleConnections,
            TcpTableOwnerModuleAll
        }

        /// <summary>
        /// Header of the native IPv4 table; the rows follow directly after this count in the same
        /// buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MibTcpTable {
            internal uint numberOfEntries;
        }

        /// <summary>
        /// One native IPv4 row of 20 bytes: state, local address and port, remote address and port.
        /// Each port occupies four bytes, of which only the first two, in network byte order, are
        /// read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MibTcpRow {
            internal TcpState state;
            internal uint localAddr;
            internal byte localPort1;
            internal byte localPort2;
            internal byte ignoreLocalPort3;
            internal byte ignoreLocalPort4;
            internal uint remoteAddr;
            internal byte remotePort1;
            internal byte remotePort2;
            internal byte ignoreRemotePort3;
            internal byte ignoreRemotePort4;
        }
        
        /// <summary>
        /// Win32 status codes returned by the table functions; no-data is treated like success.
        /// </summary>
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_NO_DATA = 232;
        /// <summary>
        /// Passed as the IP-version argument; its value, 23, is the IPv6 value named in the
        /// parameter note of GetExtendedTcpTable.
        /// </summary>
        private const int DEFAULT_TELNET_PORT = 23;

        /// <summary>
        /// Immutable snapshot of one row, built once from either native row shape.
        /// </summary>
        private class SystemTcpConnectionInformation : TcpConnectionInformation {

            private IPEndPoint localEndPoint;
            private IPEndPoint remoteEndPoint;

            private TcpState state;

            public SystemTcpConnectionInformation(MibTcpRow row) {
                state = row.state;
                // Ports arrive high byte first: bytes 0x1F and 0x90 give (31 << 8) + 144 = 8080.
                int localPort = (row.localPort1 << 8) + row.localPort2;
                // A listening socket has no peer, so its remote port is reported as 0 whatever the
                // row holds.
                int remotePort = (state == TcpState.Listen) ? 0 : (row.remotePort1 << 8) + row.remotePort2;
                localEndPoint = new IPEndPoint(row.localAddr, localPort);
                remoteEndPoint = new IPEndPoint(row.remoteAddr, remotePort);
            }

            public SystemTcpConnectionInformation(MibTcp6RowOwnerPid row) {
                state = row.state;
                int localPort = ((row.localPort1 << 8) + row.localPort2);
                int remotePort = (state == TcpState.Listen) ? 0 : ((row.remotePort1 << 8) + row.remotePort2);
                // IPv6 addresses are built from the 16-byte arrays together with their scope ids.
                localEndPoint = new IPEndPoint(new IPAddress(row.localAddr, row.localScopeId), localPort);
                remoteEndPoint = new IPEndPoint(new IPAddress(row.remoteAddr, row.remoteScopeId), remotePort);
            }

            public override TcpState State {
                get { return state; }
            }

            public override IPEndPoint LocalEndPoint {
                get { return localEndPoint; }
            }

            public override IPEndPoint RemoteEndPoint {
                get { return remoteEndPoint; }
            }
        }

        /// <summary>
        /// Owns a block from LocalAlloc and frees it with LocalFree when closed or finalized; zero
        /// and minus one count as invalid.
        /// </summary>
        private class SafeLocalFree : SafeHandleZeroOrMinusOneIsInvalid {
            /// <summary>
            /// Non-owning null handle passed on the first size-query call; it is never freed.
            /// </summary>
            public static SafeLocalFree Zero = new SafeLocalFree(false);

            private const int LMEM_FIXED = 0x0000;
            private const int NULL = 0;

            private SafeLocalFree() : base(true) {}

            private SafeLocalFree(bool ownsHandle) : base(ownsHandle) {}

            public static SafeLocalFree LocalAlloc(int cb) {
                SafeLocalFree ret = TcpConnections.LocalAlloc(LMEM_FIXED, (System.UIntPtr) cb);
                // A failed allocation yields an invalid handle. Marking it invalid keeps release
                // from running on it before the out-of-memory exception is thrown.
                if (ret.IsInvalid) {
                    // CER guarantees:
                    ret.SetHandleAsInvalid();

                    throw new System.OutOfMemoryException();
                }
                return ret;
            }

            protected override bool ReleaseHandle() {
                // LocalFree returns null on success, which this maps to true.
                return (LocalFree(handle) == System.IntPtr.Zero);
            }
        }

        [DllImport("kernel32.dll",
            EntryPoint = "LocalAlloc",
            SetLastError = true,
            ExactSpelling = true)]
        private static extern SafeLocalFree LocalAlloc(
            int uFlags,
            System.UIntPtr sizetdwBytes);

        [DllImport("kernel32.dll",
            EntryPoint = "LocalFree",
            SetLastError = true,
            ExactSpelling = true)]
        private static extern System.IntPtr LocalFree(System.IntPtr handle);

        /// <summary>
        /// Returns the IPv4 table. When the buffer is too small, it fails with the
        /// insufficient-buffer code and writes the required size into dwOutBufLen.
        /// </summary>
        [DllImport("iphlpapi.dll")]
        private static extern uint GetTcpTable(
            SafeLocalFree pTcpTable,
            ref uint dwOutBufLen,
            bool order);

        /// <summary>
        /// Works like GetTcpTable but also takes an address family and a table class. Here it
        /// returns IPv6 rows that also carry the owning process id.
        /// </summary>
        [DllImport("iphlpapi.dll")]
        private static extern uint GetExtendedTcpTable(
            SafeLocalFree pTcpTable,
            ref uint dwOutBufLen,
            bool order,
            uint IPVersion, //  Must be WinIPv4 (2) or WinIPv6 (23)
            TcpTableClass tableClass,
            uint reserved);



        private const int ERROR_INSUFFICIENT_BUFFER = 122;
        [StructLayout(LayoutKind.Sequential)]
        private struct MibTcp6RowOwnerPid {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            internal byte[] localAddr;

            internal uint localScopeId;
            internal byte localPort1;
            internal byte localPort2;
            internal byte ignoreLocalPort3;
            internal byte ignoreLocalPort4;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            internal byte[] remoteAddr;

            internal uint remoteScopeId;
            internal byte remotePort1;
            internal byte remotePort2;
            internal byte ignoreRemotePort3;
            internal byte ignoreRemotePort4;
            internal TcpState state;
            internal uint owningPid;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MibTcp6TableOwnerPid {
            internal uint numberOfEntries;
        }

        private static System.Collections.Generic.List<SystemTcpConnectionInformation> GetAllTcpConnections() {
            // bufferSize is both input and output: the first call, made with zero, reports the
            // size needed.
            uint bufferSize = 0, result = 0;

            SafeLocalFree tcpTableRecordsPtr = null;
            System.Collections.Generic.List<SystemTcpConnectionInformation> tcpConnections =
                new System.Collections.Generic.List<SystemTcpConnectionInformation>();

            if (Socket.OSSupportsIPv4) {
                //   SafeLocalFree(Zero) instead of IntPtr.Zero to supress System.Runtime.InteropServices.SafeHandle ref count warning
                result = GetTcpTable(SafeLocalFree.Zero, ref bufferSize, true);
                // Loops because the table can grow between the size query and the filled call. The
                // filled call then reports a larger size and fails again with the same code.
                while (result == ERROR_INSUFFICIENT_BUFFER) {
                    try {
                        tcpTableRecordsPtr = SafeLocalFree.LocalAlloc((int) bufferSize);
                        result = GetTcpTable(tcpTableRecordsPtr, ref bufferSize, true);
                        if (result == ERROR_SUCCESS) {
                            System.IntPtr tableRowPtr = tcpTableRecordsPtr.DangerousGetHandle();

                            MibTcpTable tcpRecordTable = (MibTcpTable) Marshal.PtrToStructure(
                                tableRowPtr, typeof (MibTcpTable));

                            if (tcpRecordTable.numberOfEntries > 0) {
                                // Steps over the 4-byte entry count to the first row.
                                tableRowPtr = (System.IntPtr)
                                    ((long) tableRowPtr + Marshal.SizeOf(tcpRecordTable.numberOfEntries));
                                for (int i = 0; i < tcpRecordTable.numberOfEntries; i++) {
                                    MibTcpRow tcpRow = (MibTcpRow) Marshal.PtrToStructure(
                                        tableRowPtr, typeof (MibTcpRow));
                                    tcpConnections.Add(new SystemTcpConnectionInformation(tcpRow));

                                    // Advances by the marshaled row size, 20 bytes here.
                                    tableRowPtr = (System.IntPtr) ((long) tableRowPtr + Marshal.SizeOf(tcpRow));
                                }
                            }
                        }
                    }
                    finally {
                        // The buffer is freed on every pass, after its rows have been copied into
                        // managed objects.
                        if (tcpTableRecordsPtr != null) {
                            tcpTableRecordsPtr.Close();
                        }
                    }
                }

                // Any other status raises NetworkInformationException carrying that code.
                switch (result) {
                    case ERROR_SUCCESS:
                        break;
                    case ERROR_NO_DATA:
                        break;
                    default:
                        throw new NetworkInformationException((int) result);
                }
            }

            if (Socket.OSSupportsIPv6) {
                // Reset so the IPv6 size query starts from zero rather than from the IPv4 table's
                // size.
                bufferSize = 0;
                result = GetExtendedTcpTable(SafeLocalFree.Zero, ref bufferSize, true, DEFAULT_TELNET_PORT,
                    TcpTableClass.TcpTableOwnerPidAll,
                    0);
                while (result == ERROR_INSUFFICIENT_BUFFER) {
                    try {
                        tcpTableRecordsPtr = SafeLocalFree.LocalAlloc((int) bufferSize);
                        result = GetExtendedTcpTable(tcpTableRecordsPtr, ref bufferSize, true, DEFAULT_TELNET_PORT,
                            TcpTableClass.TcpTableOwnerPidAll,
                            0);
                        if (result == ERROR_SUCCESS) {
                            System.IntPtr tableRowPtr = tcpTableRecordsPtr.DangerousGetHandle();

                            MibTcp6TableOwnerPid tcpRecordTable = (MibTcp6TableOwnerPid) Marshal.PtrToStructure(
                                tableRowPtr, typeof (MibTcp6TableOwnerPid));

                            if (tcpRecordTable.numberOfEntries > 0) {
                                tableRowPtr = (System.IntPtr)
                                    ((long) tableRowPtr + Marshal.SizeOf(tcpRecordTable.numberOfEntries));
                                for (int i = 0; i < tcpRecordTable.numberOfEntries; i++) {
                                    MibTcp6RowOwnerPid tcpRow = (MibTcp6RowOwnerPid) Marshal.PtrToStructure(
                                        tableRowPtr, typeof (MibTcp6RowOwnerPid));
                                    tcpConnections.Add(new SystemTcpConnectionInformation(tcpRow));

                                    // Rows are 56 bytes apart, matching the marshaled size of
                                    // MibTcp6RowOwnerPid.
                                    tableRowPtr = (System.IntPtr) ((long) tableRowPtr + Marshal.SizeOf(tcpRow));
                                }
                            }
                        }
                    }
                    finally {
                        if (tcpTableRecordsPtr != null) {
                            tcpTableRecordsPtr.Close();
                        }
                    }
                }

                switch (result) {
                    case ERROR_SUCCESS:
                        break;
                    case ERROR_NO_DATA:
                        break;
                    default:
                        throw new NetworkInformationException((int) result);
                }
            }

            return tcpConnections;
        }

        /// <summary>Return information about all IPv4 and IPv6 TCP connections.</summary>
        /// <returns>A sequence of TcpConnectionInformation instances with the endpoints and state of each TCP connection.</returns>
        public static System.Collections.Generic.IEnumerable<TcpConnectionInformation> GetAll() {
            // Returns a new list on each call; nothing is cached between calls.
            return GetAllTcpConnections();
        }
    }
}
