/*
 * Checks the string helpers: DES encryption round-trips and gives null on bad input, and the URL
 * helpers turn UTF-8 bytes into hex and back.
 */
using Xunit;

public class CodeTests
{
    [Fact]
    public void DesRoundTripsWithTheKeyAndFailsWithNull()
    {
        string secret = Security.EncryptDES("score=120", "key12345 and more");
        Assert.NotEqual("score=120", secret);
        Assert.Equal("score=120", Security.DecryptDES(secret, "key12345"));
        Assert.Null(Security.DecryptDES("not base64!", "key12345"));
        // A key shorter than eight characters makes EncryptDES return null.
        Assert.Null(Security.EncryptDES("score=120", "short"));
    }

    [Fact]
    public void UrlCodeEncodesAndDecodesUtf8()
    {
        Assert.Equal("%61%20%c3%a9", UrlCode.UrlEncode("a é"));
        Assert.Equal("6120c3a9", UrlCode.UrlEncode2("a é"));
        Assert.Equal("a é", UrlCode.UrlDecode("6120c3a9"));
    }
}
