using Xunit;

// The game keeps its state in statics, as the engine's scripts do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CryptoTests
{
    [Fact]
    public void MD5_GivesTheLowerCaseHexDigest()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.MD5("abc"));
    }
}
