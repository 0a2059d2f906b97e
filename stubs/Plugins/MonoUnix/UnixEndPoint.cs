// Stand-in for Mono.Posix's Mono.Unix.UnixEndPoint: an end point for a unix socket path, through .NET's UnixDomainSocketEndPoint
using System.Net;
using System.Net.Sockets;

namespace Mono.Unix
{
	public class UnixEndPoint : EndPoint
	{
		readonly UnixDomainSocketEndPoint m_EndPoint;

		public UnixEndPoint(string filename)
		{
			Filename = filename;
			m_EndPoint = new UnixDomainSocketEndPoint(filename);
		}

		public string Filename { get; private set; }

		public override AddressFamily AddressFamily { get { return AddressFamily.Unix; } }

		public override SocketAddress Serialize() { return m_EndPoint.Serialize(); }

		public override EndPoint Create(SocketAddress socketAddress) { return m_EndPoint.Create(socketAddress); }

		public override string ToString() { return Filename; }
	}
}
