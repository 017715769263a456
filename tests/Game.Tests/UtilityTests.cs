using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

// The readers and encoders that the config tables, the backend's HTTP and the develop log-in rest on.
[Collection("session")]
public class UtilityTests
{
    [Fact]
    public void TableJsonFillsTheGarravexRowsByIdAndEnumName()
    {
        DbcManager.LoadIndividualFromJson("Dbc", "player_level", "{\"1\":{\"exp_need\":10,\"max_vigor\":30},\"2\":{\"exp_need\":25,\"max_vigor\":31}}");
        Assert.Equal(25, DbcManager.GetPlayerLevel(2).exp_need);
        Assert.Equal(30, DbcManager.GetPlayerLevel(1).max_vigor);

        DbcManager.LoadIndividualFromJson("DbcBoot", "panel", "{\"alert\":{\"id\":\"alert\",\"prefab_name\":\"PanelAlert\",\"sorting_layer\":\"alert\"}}");
        garravex.Panel panel = DbcManager.GetPanel(garravex.PanelId.alert);
        Assert.Equal("PanelAlert", panel.prefab_name);
        Assert.Equal(SortingLayer.alert, panel.sorting_layer);

        object broken;
        Assert.False(Utility.TryFromJson("{\"1\":", typeof(System.Collections.Generic.Dictionary<int, garravex.PlayerLevel>), out broken));

        // the game's own tables again, for the tests that run the game after this one
        DbcManager.LoadIndividualFromJson("Dbc", "player_level", ((UnityEngine.TextAsset)UnityEngine.Resources.Load("Dbc/player_level")).text);
        DbcManager.LoadIndividualFromJson("DbcBoot", "panel", ((UnityEngine.TextAsset)UnityEngine.Resources.Load("DbcBoot/panel")).text);
    }

    [Fact]
    public void HexAndTheDevelopSignatureDigest()
    {
        // the backend's parameters are the UTF-8 bytes of the JSON in hex
        Assert.Equal("6162", Utility.Bin2Hex("ab"));
        Assert.Equal("e4b8ad7b7d", Utility.Bin2Hex("中{}"));
        // the develop signature is the MD5 of account.zone.utc.key
        Assert.Equal("f0184f2d12415dba262e23babca761be", Utility.MakeMD5("dev.1.638000000000000000.key").ToLower());
    }

    [Fact]
    public void RsaEncryptsWithTheBackendsModulusAndExponent()
    {
        using (RSA rsa = RSA.Create(1024))
        {
            RSAParameters p = rsa.ExportParameters(false);
            string modulus = Convert.ToHexString(p.Modulus);
            string exponent = Convert.ToHexString(p.Exponent);
            string cipher = Utility.RSAEncryptToBase64(modulus, exponent, "guest-udid");
            byte[] plain = rsa.Decrypt(Convert.FromBase64String(cipher), RSAEncryptionPadding.Pkcs1);
            Assert.Equal("guest-udid", Encoding.UTF8.GetString(plain));
        }
    }
}
