using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace JALNOTIX.Core.Web.Hosting
{
  // http://stackoverflow.com/questions/570098/in-c-how-to-check-if-a-tcp-port-is-available
  public static class PortScanner
  {
    // http://en.wikipedia.org/wiki/TCP_and_UDP_port
    public static readonly HashSet<int> RestrictedPorts = new HashSet<int> {
      1,    /* TCP Port Service Multiplexer */
      7,    /* Echo */
      9,    /* Discard */
      11,   /* Active Users */
      13,   /* Daytime */
      15,   /* Netstat */
      17,   /* Quote of the day */
      19,   /* Chargen */
      20,   /* File Transfer [Default Data] */
      21,   /* File Transfer [Control] */
      22,   /* SSH */
      23,   /* Telnet */
      25,   /* SMTP */
      37,   /* Time */
      42,   /* Host Name Server */
      43,   /* Whois */
      53,   /* DNS */
      77,   /* Any private Terminal Access */
      79,   /* Finger */
      87,   /* Any private Terminal Link */
      95,   /* Supdup */
      101,  /* NIC Host Name */
      102,  /* ISO-TSAP Class 0 */
      103,  /* X.400 Standard */
      104,  /* ACR/NEMA Digital Imaging and Communications */
      109,  /* POP2 */
      110,  /* POP3 */
      111,  /* Sun Microsystems RPC */
      113,  /* Ident authentication */
      115,  /* Simple File Transfer Protocol */
      117,  /* UUCP */
      119,  /* NNTP */
      123,  /* NTP */
      135,  /* Microsoft RPC */
      139,  /* NetBIOS over TCP/IP - NBT */
      143,  /* IMAP */
      179,  /* BGP */
      389,  /* LDAP */
      465,  /* SMTP over SSL */
      512,  /* Old "r" protocols */
      513,  /* ^ */
      514,  /* ^ */
      515,  /* Line Printer Daemon */
      526,  /* Tempo */
      530,  /* RPC */
      531,  /* IRC */
      532,  /* Netnews Newsgroup service */
      540,  /* Unix-to-Unix Copy Protocol */
      556,  /* Remote File System */
      563,  /* SNEWS over SSL */
      587,  /* E-mail message submission */
      601,  /* Syslog-conn */
      636,  /* LDAP over SSL */
      993,  /* IMAP over SSL */
      995,  /* POP3 over SSL */
      2049, /* Network File System */
      3659, /* Apple SASL */
      4045, /* Lockd */
      6000, /* X11 */
      6665, /* IRC */
      6666, /* IRCU */
      6667, /* IRCU */
      6668, /* IRCU */
      6669, /* IRCU */
    };

    public static bool IsRestricted(int port)
    {
      return RestrictedPorts.Contains(port);
    }

    public static bool IsAvailable(IPAddress ipAddress, int port)
    {
      //first check port usage
      if (Platform.IsWindows)
      {
        try
        {
          return !TcpConnections.GetAll().Any(c => c.LocalEndPoint.Port == port);
        }
        catch //perhaps missing read permissions
        { }
      }

      //otherwise try to bind the port
      TcpListener tcpListener = null;
      try
      {
        tcpListener = new TcpListener(ipAddress, port);
        tcpListener.Start();
      }
      catch (SocketException)
      {
        // error code: 10048, 
        // message: Only one usage of each socket address (protocol/network address/port) is normally permitted
        return false;
      }
      finally
      {
        if (tcpListener != null)
        {
          try
          {
            tcpListener.Stop();
          }
          catch { }
        }
      }
      return true;
    }

    public static bool IsAvailable(string dnsHostEntry, int port)
    {
      return IsAvailable(Dns.GetHostEntry(dnsHostEntry).AddressList[0], port);
    }

    public static bool IsAvailable(int port)
    {
      return IsAvailable("localhost", port);
    }
  }
}
