/*
 * These xUnit tests check how AppConfig reads and writes its ini file. Each test instance works in
 * its own temporary folder, which is deleted afterwards. Most tests write raw lines through
 * LoadLines and then assert on the parsed properties. The round-trip test saves a config, checks
 * the text written, and loads it back.
 */
using System;
using System.IO;
using EvergraceLauncher;
using Xunit;

namespace AppConfigTests
{
    public class AppConfigTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh folder and no file
        /// carries over between tests.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            // Recursive delete is needed because the folder still holds the ini file the test
            // wrote.
            Directory.Delete(folder, true);
        }

        private AppConfig LoadLines(params string[] lines)
        {
            string path = AppConfig.ConfigFilePath(folder);
            File.WriteAllLines(path, lines);
            return AppConfig.Load(path);
        }

        [Fact]
        public void LoadReadsTheIniInTheFolder()
        {
            // No file yet: the defaults.
            Assert.Equivalent(new AppConfig(), AppConfig.Load(AppConfig.ConfigFilePath(folder)));
            AppConfig c = LoadLines("iso_path=/games/disc.iso", "scale=2", "fullscreen=1", "backend=vulkan", "camera_sens=150", "mod=hd");
            Assert.Equal("/games/disc.iso", c.IsoPath);
            Assert.Equal(2, c.Scale);
            Assert.True(c.Fullscreen);
            Assert.Equal("vulkan", c.Backend);
            Assert.Equal(150, c.CameraSens);
            Assert.Equal("hd", c.ModName);
        }

        [Fact]
        public void SaveWritesBooleansAsDigitsAndLoadReadsThemBack()
        {
            string path = AppConfig.ConfigFilePath(folder);
            // The '=' inside IsoPath shows that loading splits each line only at the first '='.
            AppConfig saved = new AppConfig { IsoPath = "a=b.iso", Scale = 3, Widescreen = false, Fullscreen = true, Backend = "vulkan", Sharp2D = "2", ModernCamera = 0, CameraSens = 25, CameraInvertY = false, Lang = "en-us", ModName = "m" };
            saved.Save(path);
            string text = File.ReadAllText(path);
            Assert.Contains("widescreen=0", text);
            Assert.Contains("fullscreen=1", text);
            Assert.Equivalent(saved, AppConfig.Load(path));
        }

        [Fact]
        public void LinesAreSkippedOrSplitByTheirShape()
        {
            // Blank lines, '#' comments, lines without '=', empty keys and unknown keys are all
            // skipped. Keys are trimmed and matched without regard to case.
            AppConfig c = LoadLines("", "  # scale=1", "scale 2", "=3", "unknown=1", " ISO_Path = a=b.iso ", "Scale=2");
            Assert.Equal("a=b.iso", c.IsoPath);
            Assert.Equal(2, c.Scale);
        }

        [Fact]
        public void BadNumbersKeepTheLastValidValue()
        {
            // Rejected values leave the earlier value in place. Scale ends at 3 because 9 and x
            // are refused. Camera_sens rejects both 24 and 301, so it stays 100.
            AppConfig c = LoadLines("scale=2", "scale=3", "scale=9", "scale=x", "modern_camera=3", "camera_sens=24", "camera_sens=301");
            Assert.Equal(3, c.Scale);
            Assert.Equal(1, c.ModernCamera);
            Assert.Equal(100, c.CameraSens);
        }

        [Fact]
        public void OnlyOneOrTrueTurnsAnOptionOn()
        {
            // Only "1" or "true", in any case, counts as on; "yes" reads as off.
            AppConfig c = LoadLines("fullscreen=TRUE", "widescreen=yes", "fps60=0", "adaptive_controls=1");
            Assert.True(c.Fullscreen);
            Assert.False(c.Widescreen);
            Assert.False(c.Fps60);
            Assert.True(c.AdaptiveControls);
        }

        [Fact]
        public void ChoicesFallBackOrAreNormalised()
        {
            // "Vulkan" falls back to dx12, so backend matching is case-sensitive, while lang is
            // lowercased.
            AppConfig c = LoadLines("backend=Vulkan", "sharp_2d=3", "lang=PT-BR");
            Assert.Equal("dx12", c.Backend);
            Assert.Equal("1", c.Sharp2D);
            Assert.Equal("pt-br", c.Lang);
            Assert.Equal("auto", LoadLines("lang=").Lang);
        }
    }
}
