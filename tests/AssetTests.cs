/*
 * Checks the asset example scene, the wheel's _MotionAmount value under the arrow keys, the
 * post-processing material cache and the ads initialize call. Each test drives the scene with
 * TestBase command strings and reads back printed output or object state.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class AssetTests : TestBase
{
    [Fact]
    public void PackageTitleShowsAndItsButtonOpensTheUrl()
    {
        Load("AssetExamples");
        Assert.Contains("text Text Package Title: Rocket Game Assets", Output("show"));
        // The button's URL reaches the output through the Application.OpenURL stub, which prints
        // "open URL" and the address.
        Assert.Contains("open URL www.unity3d.com", Output("click UIResponder OnButton_AssetName"));
    }

    [Fact]
    public void ArrowKeysSpinTheWheelIntoItsMaterial()
    {
        Load("AssetExamples");
        Material material = Find<Renderer>("Wheel").material;
        int id = Shader.PropertyToID("_MotionAmount");
        Do("hold UpArrow");
        Wait(0.2f);
        Do("release UpArrow");
        // Holding UpArrow for 0.2 s is expected to leave _MotionAmount near 0.1, to two digits.
        // The next check, after the key is released, expects it to stay there rather than fall
        // back.
        Assert.Equal(0.1f, material.GetFloat(id), 2);
        Wait(0.2f);
        Assert.Equal(0.1f, material.GetFloat(id), 2);
        Do("hold DownArrow");
        Wait(1);
        // A full second on DownArrow must give exactly -0.25, with no two-digit tolerance as
        // above.
        Assert.Equal(-0.25f, material.GetFloat(id));
        Do("release DownArrow");
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShader()
    {
        Shader.available.Add("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // After Dispose the material is expected to compare equal to null, and the next Get must
        // build a new material.
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void MobileAdsInitializeReachesTheClient()
    {
        Assert.Contains("ads: initialized app-id", Output(() => MobileAds.Initialize("app-id")));
    }
}
