/*
 * Describes one asset resolution: its name, the scale applied to assets, the element it
 * contributes to the Android version code, and the Android screen sizes it covers.
 */
using UnityEngine;
using System;

namespace alsanor.spiritbubbles
{
public struct AssetResolution
{
	public string name;
	public float scaleFactor;

    /// <summary>
    /// This is equivalent to the number before the screen-size in the bundleVersionCode (BundlerPreProcessBuild.cs)
    /// </summary>
	public int androidVersionCodeElement;

    /// <summary>
    /// Every field at its default: null name, scale 0, element 0, no screen sizes.
    /// </summary>
    public static readonly AssetResolution NONE = new AssetResolution();

	public static readonly AssetResolution HD = new AssetResolution("hd", 1f, 1, null);

    /// <summary>
    /// Twelve size.density entries. This must stay above SD_WITH_SCALED_HD_ASSETS, because static
    /// initializers run in textual order and the array would otherwise still be null when that
    /// value is built.
    /// </summary>
    private static readonly string[] ANDROID_SD_SCREEN_SIZES =
        "normal.ldpi normal.mdpi normal.213 normal.hdpi normal.400 normal.xhdpi large.ldpi large.mdpi large.213 large.hdpi xlarge.ldpi xlarge.mdpi"
            .Split(' ');
	/// <summary>
	/// Half-scale SD entry: version-code element 2, covering the twelve sizes above.
	/// </summary>
	public static readonly AssetResolution SD_WITH_SCALED_HD_ASSETS = new AssetResolution("sd", 0.5f, 2, ANDROID_SD_SCREEN_SIZES);

    // Screen-sizes that are considered SD for android
	public string[] androidScreenSizes;

	public AssetResolution(string name, float scaleFactor, int androidVersionCodeElement, string[] androidScreenSizes)
	{
		this.name = name;
		this.scaleFactor = scaleFactor;
        this.androidVersionCodeElement = androidVersionCodeElement;
        this.androidScreenSizes = androidScreenSizes;
	}
}
}
