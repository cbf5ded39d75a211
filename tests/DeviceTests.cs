/*
 * Runs xUnit checks on the game's device-facing code: the cookie demo, per-game pass storage,
 * EncryptModel's ciphers, sharing, and reading photos into textures. Tests that need a running
 * game begin with World.Start, drive it with World.Play or direct calls, and compare what the
 * device printed through World.Log. Files written under World.Device set what the device offers,
 * such as installed apps, a gallery or a picture.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DeviceTests
{
    [Fact]
    public void CookieDemoSavesLoadsChecksAndOpensGames()
    {
        World.Start(2);
        Text label = World.Find<Text>("ShowLabel");
        World.Play("type Input tokenA", "click Btn1");
        Assert.Equal("Save Token:tokenA", label.text);
        // After the load and one frame the label is looked up again; Btn2 must still show tokenA,
        // so the token is expected to outlive the scene change.
        SceneManager.LoadScene(2);
        Engine.Frame();
        label = World.Find<Text>("ShowLabel");
        World.Play("click Btn2");
        Assert.Equal("Token: tokenA", label.text);
        World.Play("type Input com.other.game", "click Btn3");
        Assert.Equal("游戏：False", label.text);
        // Listing the package in the apps file makes the device report it as installed; reading
        // the log drops earlier output, so the assert below sees only what Btn3 and Btn4 print.
        File.WriteAllText(Path.Combine(World.Device, "apps"), "com.other.game\n");
        World.Log();
        World.Play("click Btn3", "click Btn4");
        Assert.Equal("游戏：True", label.text);
        Assert.Equal("device: started com.other.game\n", World.Log());
        World.Play("click Btn5");
        Assert.Equal("", label.text);
    }

    [Fact]
    public void GameCookieKeepsPassesUniqueNewestLastAcrossRestarts()
    {
        World.Start(1);
        var game = new FightGameData();
        game.SetCookie("a");
        game.SetCookie("b");
        // Saving a again moves it to the end without a second copy, giving b, a; fresh instances
        // below are expected to read the same passes back.
        game.SetCookie("a");
        Token token = new FightGameData().MToken;
        Assert.Equal("a", token.lastPass);
        Assert.Equal(new[] { "b", "a" }, token.passList);
        new FightGameData().SetCookie("c");
        Assert.Equal(new[] { "b", "a", "c" }, new FightGameData().MToken.passList);
        Assert.Equal("comportalfightgame_Android", FightGameData.gameId);
        // Under another token no passes are expected, so the ones saved above do not carry over.
        CookieSDKManager.Instance.SetToken("tokenA");
        token = new FightGameData().GetCookie();
        Assert.True(token.lastPass == null && token.passList.Count == 0);
    }

    [Fact]
    public void RsaEncryptsInKeySizedChunksThatThePrivateKeyDecrypts()
    {
        // A 2048-bit key gives 256-byte blocks, and PKCS#1 v1.5 padding, chosen by the false
        // passed to Decrypt, fits at most 245 bytes in each, so the 300-byte value needs at least
        // two blocks, which are decrypted one by one and joined.
        using (var rsa = new RSACryptoServiceProvider(2048))
        {
            FightGameData.Instance.mGameData.pubKey = rsa.ToXmlString(false);
            string value = new string('x', 300);
            string escaped = EncryptModel.RSAEncrypt(value);
            Assert.DoesNotMatch("[+/=]", escaped);
            byte[] cipher = Convert.FromBase64String(HttpUtility.UrlDecode(escaped));
            Assert.Equal(value, string.Concat(cipher.Chunk(256).Select(block => Encoding.UTF8.GetString(rsa.Decrypt(block, false)))));
        }
    }

    [Fact]
    public void CryptUndoesItselfAndPassChainsStayApart()
    {
        byte[] plain = Encoding.UTF8.GetBytes("score:1234");
        byte[] crypted = EncryptModel.DoCrypt((byte[])plain.Clone());
        Assert.NotEqual(plain, crypted);
        Assert.Equal(plain, EncryptModel.UnCrypt(crypted));
        var model = new EncryptModel();
        model.InitPassFun(model.samplePassStr, true);
        // Setting the decrypt chain must leave the encrypt chain alone: 5 encrypts to 16 and 16
        // decrypts back to 5.
        model.InitPassFun("-|4,-|3,-|2,-|2,/|1", false);
        Assert.Equal(16, model.GetEncryptInt(5));
        Assert.Equal(5, model.GetDecryptInt(16));
        model.InitPassFun("", true);
        Assert.Equal(16, model.GetEncryptInt(16));
    }

    [Fact]
    public void ShareSendsFacebookTheUrlAndOthersTheDownloadedPicture()
    {
        World.Start(1);
        string picture = Path.Combine(World.Device, "picture.png");
        File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
        ShareManager.instance.ShowShareView(new ShareData { type = "facebook", title = "T", url = "https://x.example/" });
        // Facebook gets the URL as text and no picture, and the sheet is logged at once, with no
        // download to wait for.
        Assert.Equal("share sheet: facebook (https://www.facebook.com/) text https://x.example/\n", World.Log());
        ShareManager.instance.ShowShareView(new ShareData { type = "twitter", title = "T", url = "https://x.example/", picture = "file://" + picture });
        string log = "";
        // Other platforms download the picture first, so the log is gathered until the sheet
        // appears, as each read drops what it returned.
        World.Until(() => (log += World.Log()).Contains("share sheet"));
        string saved = Path.Combine(Application.persistentDataPath, "test.png");
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(saved));
        Assert.Equal("share sheet: twitter (https://twitter.com/sampleapp) text T\t\nhttps://x.example/ image file://" + saved + "\n", log);
        ShareManager.instance.ShowShareView(new ShareData { type = "line", title = "T", url = "u", picture = "file://" + picture, appUrl = "market://line" });
        ShareManager.instance.StartApp("com.line", "com.market");
        // The line share uses appUrl as its address; StartApp logs the app to launch and the
        // market to fall back on.
        Assert.Equal("share sheet: line (market://line) text T\t\nu image file://" + saved + "\n没有此平台！\nlauncher: start com.line, else open it in com.market\n", World.Log());
        File.WriteAllBytes(picture + "2", new byte[] { 4, 5 });
        ShareManager.instance.ShowShareView(new ShareData { type = "twitter", picture = "file://" + picture + "2" });
        World.Until(() => World.Log().Contains("share sheet"));
        Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(saved));
        // A picture that does not exist leaves the earlier test.png, bytes 4 and 5, in place.
        ShareManager.instance.ShowShareView(new ShareData { type = "twitter", picture = "file://" + picture + "3" });
        World.Until(() => World.Log().Contains("picture.png3"));
        Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(saved));
    }

    [Fact]
    public void AvatarComesFromTheGalleryAsATextureOfThePhotosSize()
    {
        World.Start(1);
        var receiver = new GameObject("Avatar", typeof(AvatarReceiver)).GetComponent<AvatarReceiver>();
        // The first argument names the receiving object and the second its method; with no gallery
        // file and an empty method name, nothing reaches the receiver.
        PhotoManager.Instance.SettingAvaterFormMobile("Avatar", "", "avatar.png");
        File.WriteAllBytes(Path.Combine(World.Device, "gallery"), new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 1, 44, 0, 0, 0, 200 });
        Assert.Null(receiver.photo);
        PhotoManager.Instance.SettingAvaterFormMobile("Avatar", "SavePhoto", "avatar.png");
        Texture2D photo = PhotoManager.Instance.SavePhoto(receiver.photo);
        Assert.Equal("300x200", photo.width + "x" + photo.height);
        byte[] jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 4, 0, 0, 0xFF, 0xC0, 0, 17, 8, 0, 50, 0, 40, 3, 0, 0 };
        photo = PhotoManager.Instance.SaveMiniPhoto(Convert.ToBase64String(jpeg));
        Assert.Equal("40x50", photo.width + "x" + photo.height);
        Assert.False(new Texture2D(600, 400).LoadImage(Encoding.UTF8.GetBytes("no image")));
        int height = 0, width = 0;
        // A 400 by 200 size fitted into 100 by 100 keeps its 2:1 ratio, giving height 100 and
        // width 50.
        PhotoManager.GetCutSize(100, 100, 400, 200, ref height, ref width);
        Assert.Equal("100x50", height + "x" + width);
    }

    class AvatarReceiver : MonoBehaviour
    {
        public string photo;

        void SavePhoto(string base64)
        {
            photo = base64;
        }
    }
}
