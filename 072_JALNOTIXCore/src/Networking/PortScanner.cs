/*
 * Decides whether a local TCP port can be used. It first reads the Windows TCP connection tables
 * through iphlpapi; when that is not possible or fails, it tries to start a TcpListener on the
 * port. TcpConnections calls each native table function first with a null buffer to learn the
 * size, then with a LocalAlloc buffer, and turns the returned rows into TcpConnectionInformation
 * objects. SafeLocalFree owns each buffer and frees it with LocalFree. RestrictedPorts is a
 * separate lookup for callers that want to avoid that set of ports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace JALNOTIX.Core.Networking {
    public static class PortScanner {
        /// <summary>
        /// Checked only through IsRestricted; IsAvailable does not consult this set.
        /// </summary>
        public static readonly HashSet<int> RestrictedPorts = new HashSet<int>() {
            // http://en.wikipedia.org/wiki/List_of_TCP_and_UDP_port_numbers
            // http://superuser.com/questions/188058/which-ports-are-considered-unsafe-on-chrome
            1, 7, 9, 11, 13, 15, 17, 19, 20, 21, 22, 23, 25, 37, 42, 43, 53, 77, 79, 87, 95, 101, 102, 103, 104,
            109, 110, 111, 113, 115, 117, 119, 123, 135, 139, 143, 179, 389, 465, 512, 513, 514, 515, 526, 530,
            531, 532, 540, 556, 563, 587, 601, 636, 993, 995, 2049, 3659, 4045, 6000, 6665, 6666, 6667, 6668, 6669
        };
        public static bool IsRestricted(int port) {
            return RestrictedPorts.Contains(port);
        }
        /// <summary>
        /// Indicates whether the specified TCP port is available on specified local IP-address.
        /// </summary>
        /// <param name="ipAddress">IP-address to listen.</param>
        /// <param name="port">The TCP port number to check.</param>
        /// <returns>true if port is available; otherwise, false.</returns>
        /// <exception cref="SocketException"></exception>
        public static bool IsAvailable(IPAddress ipAddress, int port) {
            // On Windows a port counts as taken when any connection in either table uses it as its
            // local port, in any state and on any local address; ipAddress is not used on this
            // path. Any exception from reading the tables falls through to the listener test.
            if(Platform.IsWindows) {
                try {
                    return !TcpConnections.GetAll().Any(c => c.LocalEndPoint.Port == port);
                } catch { }
            }
            // Fallback test: the port is available when a listener can bind to it on ipAddress,
            // and the listener is stopped right away.
            TcpListener tcpListener = null;
            try {
                tcpListener = new TcpListener(ipAddress, port);
                tcpListener.Start();
            } catch(SocketException) {
                // A SocketException, such as the address already being in use, means unavailable;
                // other exceptions propagate.
                return false;
            } finally {
                // Errors while stopping are swallowed so they cannot replace the result.
                try {
                    if(tcpListener != null)
                        tcpListener.Stop();
                } catch { }
            }
            return true;
        }
        /// <summary>
        /// Indicates whether the specified TCP port is available on specified local IP-address.
        /// </summary>
        /// <param name="dnsHostEntry">The DNS name or IP address of the host.</param>
        /// <param name="port">The TCP port number to check.</param>
        /// <returns>true if port is available; otherwise, false.</returns>
        /// <exception cref="SocketException"></exception>
        public static bool IsAvailable(String dnsHostEntry, int port) {
            // Uses the first resolved address, whatever its family; an empty address list throws
            // IndexOutOfRangeException before any port test.
            IPAddress ipAddress = Dns.GetHostEntry(dnsHostEntry).AddressList[0];
            return IsAvailable(ipAddress, port);
        }
        /// <summary>
        /// Indicates whether the specified TCP port is available on localhost.
        /// </summary>
        /// <param name="port">The TCP port number to check.</param>
        /// <returns>true if port is available; otherwise, false.</returns>
        /// <exception cref="SocketException"></exception>
        public static bool IsAvailable(int port) {
            // Resolves "localhost", so the address tested depends on which loopback entry DNS
            // lists first.
            return IsAvailable("localhost", port);
        }
    }
    /// <summary>
    /// Contains methods used to retrieve information about currently available
    /// connections to the local computer using the Transmission Control Protocol (TCP).
    /// </summary>
    public static class TcpConnections {
        /// <summary>
        /// Returns all known active TCP connections on the local computer.
        /// </summary>
        /// <returns>
        /// All known active TCP connections on the local computer.
        /// </returns>
        public static IEnumerable<TcpConnectionInformation> GetAll() {
            // Rows are copied into a list, so the result is a snapshot taken at call time.
            return GetAllTcpConnections();
        }

        #region Constants

        /// <summary>
        /// Win32 codes compared with the table functions' results: insufficient buffer triggers
        /// another allocation, and no data is treated like success.
        /// </summary>
        private const int ERROR_INSUFFICIENT_BUFFER = 122;
        private const int ERROR_NO_DATA = 232;
        private const int ERROR_SUCCESS = 0;
        /// <summary>
        /// Passed as the IP-version argument of GetExtendedTcpTable.
        /// </summary>
        private const int DEFAULT_TELNET_PORT = 23;

        #endregion

        #region P/Invoke API

        /// <summary>
        /// The returned block comes wrapped in SafeLocalFree so it is released through
        /// ReleaseHandle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern SafeLocalFree LocalAlloc(int uFlags, UIntPtr sizetdwBytes);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr handle);

        /// <summary>
        /// Fills the IPv4 connection table; the order argument asks for sorted rows.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("iphlpapi.dll")]
        private static extern uint GetTcpTable(SafeLocalFree pTcpTable, ref uint dwOutBufLen, bool order);

        /// <summary>
        /// Fills the extended table for the requested IP version and table class, here rows that
        /// include owning process ids.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("iphlpapi.dll")]
        private static extern uint GetExtendedTcpTable(SafeLocalFree pTcpTable, ref uint dwOutBufLen, bool order,
            uint IPVersion, TcpTableClass tableClass, uint reserved);

        #endregion

        #region P/Invoke Return Structures

#pragma warning disable 0169 // Suppress warnings about unused struct members

        /// <summary>
        /// Only the leading row count is declared; the rows follow it in the buffer and are read
        /// one at a time.
        /// </summary>
        private struct MibTcpTable {
            internal uint numberOfEntries;
        }

        private struct MibTcp6TableOwnerPid {
            internal uint numberOfEntries;
        }

        /// <summary>
        /// Field order and sizes mirror the native IPv4 row, 20 bytes in all, because
        /// Marshal.SizeOf of this struct is the step between rows. Each port sits in the first two
        /// bytes of a four-byte field, in network byte order.
        /// </summary>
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
        /// Native IPv6 row with owning process id: 16-byte addresses with scope ids, four-byte port
        /// fields, the state and the pid, 56 bytes per row; the field order must stay as is.
        /// </summary>
        private struct MibTcp6RowOwnerPid {

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 16)]
            internal byte[] localAddr;

            internal uint localScopeId;
            internal byte localPort1;
            internal byte localPort2;
            internal byte ignoreLocalPort3;
            internal byte ignoreLocalPort4;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
                SizeConst = 16)]
            internal byte[] remoteAddr;

            internal uint remoteScopeId;
            internal byte remotePort1;
            internal byte remotePort2;
            internal byte ignoreRemotePort3;
            internal byte ignoreRemotePort4;
            internal TcpState state;
            internal uint owningPid;
        }

#pragma warning restore 0169 // Restore warnings about unused struct members

#endregion

        /// <summary>
        /// Gets all active TCP connections
        /// </summary>
        /// <returns>An array of TcpConnectionInformation objects.</returns>
        private static List<SystemTcpConnectionInformation> GetAllTcpConnections() {
            // buffSize starts at zero, so the first call, with the non-owning Zero handle as
            // buffer, only reports the size needed.
            uint buffSize = 0;
            uint dwErrorCode = 0;
            SafeLocalFree buffTable = null;
            var tcpConnections = new List<SystemTcpConnectionInformation>();

            if(System.Net.Sockets.Socket.SupportsIPv4) {
                dwErrorCode = GetTcpTable(SafeLocalFree.Zero, ref buffSize, true);

                // Loops while the table does not fit: if connections appear between calls, the
                // function reports insufficient buffer again with a larger buffSize, and a fresh
                // buffer is allocated.
                while(dwErrorCode == ERROR_INSUFFICIENT_BUFFER) {
                    try {
                        buffTable = SafeLocalFree.LocalAlloc((int)buffSize);
                        dwErrorCode = GetTcpTable(buffTable, ref buffSize, true);
                        if(dwErrorCode == ERROR_SUCCESS) {
                            IntPtr buffPtr = buffTable.DangerousGetHandle();

                            var Table = (MibTcpTable)System.Runtime.InteropServices.Marshal.PtrToStructure(buffPtr, typeof(MibTcpTable));
                            if(Table.numberOfEntries > 0) {
                                // Skips the four-byte row count to reach the first row.
                                buffPtr = (IntPtr)(buffPtr.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(Table.numberOfEntries));
                                for(int i = 0; i < Table.numberOfEntries; i++) {
                                    var row = (MibTcpRow)System.Runtime.InteropServices.Marshal.PtrToStructure(buffPtr, typeof(MibTcpRow));
                                    tcpConnections.Add(new SystemTcpConnectionInformation(row));
                                    // Advances by the marshaled row size; for example, the third
                                    // IPv4 row starts at offset 4 + 2 × 20 = 44.
                                    buffPtr = (IntPtr)(buffPtr.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(row));
                                }
                            }
                        }
                    } finally {
                        // The buffer is freed on every pass, including when reading a row throws;
                        // rows are already copied into managed objects by then.
                        if(buffTable != null)
                            buffTable.Close();
                    }
                }

                // No data means an empty table; any code other than success becomes a
                // NetworkInformationException carrying that code.
                switch(dwErrorCode) {
                    case ERROR_SUCCESS:
                    case ERROR_NO_DATA:
                        break;

                    default:
                        throw new System.Net.NetworkInformation.NetworkInformationException((int)dwErrorCode);
                }
            }

            // The extended table goes through the same size-probe, allocate and walk steps as the
            // IPv4 table, and its rows join the same list.
            if(System.Net.Sockets.Socket.OSSupportsIPv6) {
                buffSize = 0;
                dwErrorCode = GetExtendedTcpTable(SafeLocalFree.Zero, ref buffSize, true, DEFAULT_TELNET_PORT, TcpTableClass.TcpTableOwnerPidAll, 0);

                while(dwErrorCode == ERROR_INSUFFICIENT_BUFFER) {
                    try {
                        buffTable = SafeLocalFree.LocalAlloc((int)buffSize);
                        dwErrorCode = GetExtendedTcpTable(buffTable, ref buffSize, true, DEFAULT_TELNET_PORT, TcpTableClass.TcpTableOwnerPidAll, 0);
                        if(dwErrorCode == ERROR_SUCCESS) {
                            IntPtr buffPtr = buffTable.DangerousGetHandle();

                            var Table = (MibTcp6TableOwnerPid)System.Runtime.InteropServices.Marshal.PtrToStructure(buffPtr, typeof(MibTcp6TableOwnerPid));
                            if(Table.numberOfEntries > 0) {
                                buffPtr = (IntPtr)(buffPtr.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(Table.numberOfEntries));
                                for(int i = 0; i < Table.numberOfEntries; i++) {
                                    var row = (MibTcp6RowOwnerPid)System.Runtime.InteropServices.Marshal.PtrToStructure(buffPtr, typeof(MibTcp6RowOwnerPid));
                                    tcpConnections.Add(new SystemTcpConnectionInformation(row));
                                    buffPtr = (IntPtr)(buffPtr.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(row));
                                }
                            }
                        }
                    } finally {
                        if(buffTable != null)
                            buffTable.Close();
                    }
                }

                switch(dwErrorCode) {
                    case ERROR_SUCCESS:
                    case ERROR_NO_DATA:
                        break;

                    default:
                        throw new System.Net.NetworkInformation.NetworkInformationException((int)dwErrorCode);
                }
            }
            return tcpConnections;
        }

        private class SystemTcpConnectionInformation : TcpConnectionInformation {
            public SystemTcpConnectionInformation(MibTcpRow row) {
                this.state = row.state;

                // Builds the port from the first two bytes, high byte first: port 8080 (0x1F90)
                // arrives as bytes 0x1F and 0x90, giving (0x1F << 8) | 0x90 = 8080.
                int localPort = (row.localPort1 << 8) | (row.localPort2 + 0);
                // Listening rows have no remote end, so their remote port is set to 0.
                int remotePort = (this.state != TcpState.Listen) ? ((row.remotePort1 << 8) | (row.remotePort2 + 0)) : 0;

                // The uint address widens to the long that this IPEndPoint constructor takes.
                localEndPoint = new IPEndPoint(row.localAddr, localPort);
                remoteEndPoint = new IPEndPoint(row.remoteAddr, remotePort);
            }

            public SystemTcpConnectionInformation(MibTcp6RowOwnerPid row) {
                this.state = row.state;

                int localPort = (row.localPort1 << 8) | (row.localPort2 + 0);
                int remotePort = (this.state != TcpState.Listen) ? ((row.remotePort1 << 8) | (row.remotePort2 + 0)) : 0;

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

            private IPEndPoint localEndPoint;
            private IPEndPoint remoteEndPoint;
            private TcpState state;
        }

        #region PInvok Type Enums
        /// <summary>
        /// Members keep their declared order because their positions, 0 to 8, are the values the
        /// native function receives; TcpTableOwnerPidAll is 5.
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
        #endregion

        /// <summary>
        /// Owns a LocalAlloc block and frees it with LocalFree when closed or finalized. Zero is a
        /// non-owning instance with a zero handle, used as the null buffer when probing sizes.
        /// </summary>
        private class SafeLocalFree : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid {
            public static SafeLocalFree Zero = new SafeLocalFree(false);
            private const int LMEM_FIXED = 0;
            private const int NULL = 0;

            private SafeLocalFree() : base(true) { }
            private SafeLocalFree(bool ownsHandle) : base(ownsHandle) { }

            public static SafeLocalFree LocalAlloc(int cb) {
                var safeLocalFreeHandle = TcpConnections.LocalAlloc(LMEM_FIXED, (UIntPtr)cb);
                // A zero or -1 handle means the allocation failed; it is marked invalid so no
                // release is attempted, then OutOfMemoryException is thrown.
                if(safeLocalFreeHandle.IsInvalid) {
                    safeLocalFreeHandle.SetHandleAsInvalid();
                    throw new OutOfMemoryException();
                }
                return safeLocalFreeHandle;
            }

            protected override bool ReleaseHandle() {
                // LocalFree returns null on success, which is reported as a successful release.
                return LocalFree(handle) == System.IntPtr.Zero;
            }
        }
    }
}
