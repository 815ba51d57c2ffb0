/*
 * Each test checks one SelreVio data helper by a round trip on known input. The RSA test first
 * proves that encryption fails before any key is loaded, then loads the certificate and the
 * PKCS#12 key from the data folder. The Deflate test checks both that the output shrinks and that
 * it decompresses back, and the zip test builds an archive in memory and checks the extract
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelreVio;
using Xunit;

public class SelreVioTests
{
	static string Data(string name) { return Path.Combine(GameStart.Bin, "data", name); }

	// Runs in a fresh AppDomain, where no key has been set yet.
	public static void EncryptWithoutKey()
	{
		CipherRsa.Encrypt(new byte[] { 1 });
	}

	[Fact]
	public void CipherRsa_EncryptsWithTheCertificateAndDecryptsWithThePkcs12Key()
	{
		// CipherRsa's state lives in statics, which a new AppDomain starts without. The check
		// therefore holds even after this or another test has set keys in the main domain.
		// ApplicationBase lets the domain load the game assemblies from GameStart.Bin.
		var domain = AppDomain.CreateDomain("fresh", null, new AppDomainSetup { ApplicationBase = GameStart.Bin });
		try {
			Assert.ThrowsAny<Exception>(() => domain.DoCallBack(EncryptWithoutKey));
		} finally {
			AppDomain.Unload(domain);
		}

		CipherRsa.InitializePublic(File.ReadAllBytes(Data("cert.pem")));
		CipherRsa.InitializePrivate(File.ReadAllBytes(Data("private.p12")), "testpass");
		string secret = CipherRsa.EncryptToBase64(Encoding.UTF8.GetBytes("sid=42&seq=7"));
		Assert.NotEqual("sid=42&seq=7", secret);
		Assert.Equal("sid=42&seq=7", Encoding.UTF8.GetString(CipherRsa.DecryptFromBase64(ref secret)));
	}

	[Fact]
	public void Deflate_GivesBackSeveralKilobytesOfText()
	{
		var sb = new StringBuilder();
		// Four hundred nearly identical lines give several kilobytes of repetitive text, which
		// Deflate must shrink for the length assert to hold.
		for (int i = 0; i < 400; i++) sb.Append("{\"param\":{\"sc\":\"0\",\"seq\":\"" + i + "\"}}\n");
		byte[] plain = Encoding.UTF8.GetBytes(sb.ToString());
		byte[] packed = Deflate.Compress(plain);
		Assert.True(packed.Length < plain.Length);
		Assert.Equal(plain, Deflate.Decompress(packed));
	}

	static byte[] MakeZip(Dictionary<string, string> entries)
	{
		using (var zip = new Ionic.Zip.ZipFile())
		using (var ms = new MemoryStream()) {
			foreach (var e in entries) zip.AddEntry(e.Key, Encoding.UTF8.GetBytes(e.Value));
			zip.Save(ms);
			return ms.ToArray();
		}
	}

	[Fact]
	public void Zip_SyncExtractGivesEachEntryAndThenTheEnd()
	{
		var entries = new Dictionary<string, string> { { "Param/a.bytes", "first" }, { "Drama/b.bytes", "second entry" } };
		var got = new Dictionary<string, string>();
		bool all = false;
		// The end callback records whether both entries had already arrived, so the assert on all
		// also checks that it runs last.
		Zip.SyncExtract(MakeZip(entries), (name, bytes) => got[name] = Encoding.UTF8.GetString(bytes), () => all = got.Count == 2);
		Assert.Equal(entries, got);
		Assert.True(all);
	}
}
