/*
 * Material that can be opened and read as a stream.
 */
using System.IO;

namespace Calvanex.Courses {
  public interface IReference {
    Stream OpenStream();
  }
}
