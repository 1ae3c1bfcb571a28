/*
 * Packs a small JSON payload with Zlib.Zip, checks that the bytes changed, and checks that Unzip
 * restores them exactly.
 */
using System.Text;
using Xunit;

public class ZlibTests
{
    [Fact]
    public void UnzipRestoresWhatZipPacked()
    {
        byte[] input = Encoding.UTF8.GetBytes("{\"nCmd\":1001,\"szName\":\"player\"}");
        byte[] packed = Zlib.Zip(input);

        Assert.NotEqual(input, packed);
        Assert.Equal(input, Zlib.Unzip(packed));
    }
}
