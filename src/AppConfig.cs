/*
 * Reads and writes the launcher settings as UTF-8 key=value lines. Load starts from the field
 * defaults and overwrites only the keys it recognises that hold acceptable values. Save writes
 * every field back in the same key format that Load parses, and ConfigFilePath builds the path
 * that both use.
 */
using System;
using System.IO;
using System.Text;

namespace EvergraceLauncher
{
    /// <summary>
    /// Configuração do launcher: o ini "evergrace_launcher.ini" na pasta do executável
    /// (chaves estilo CLI: iso_path, scale, widescreen, fps60, fullscreen, backend,
    /// sharp_2d, modern_camera, camera_sens, camera_invert_y, adaptive_controls, lang, mod).
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// These initialisers are the defaults that Load keeps for any key that is missing or
        /// rejected.
        /// </summary>
        public string IsoPath = "";
        public int Scale = 4;
        public bool Widescreen = true;
        public bool Fps60 = true;
        public bool Fullscreen = false;
        public string Backend = "dx12";      // dx12 | vulkan
        public string Sharp2D = "1";         // 0 | 1 | 2 (renderização 2D nítida)
        public int ModernCamera = 1;         // 0 desligado | 1 médio | 2 avançado
        public int CameraSens = 100;         // sensibilidade da câmera (25..300)
        public bool CameraInvertY = true;
        public bool AdaptiveControls = true;
        public string Lang = "auto";         // auto | pt-br | en-us
        public string ModName = "";

        public static string ConfigFilePath(string baseDir)
        {
            return Path.Combine(baseDir, "evergrace_launcher.ini");
        }

        public static AppConfig Load(string path)
        {
            AppConfig c = new AppConfig();
            // A missing file yields an all-defaults config rather than an error.
            if (!File.Exists(path)) return c;
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            int k;
            for (int i = 0; i < lines.Length; i++)
            {
                string t = lines[i].Trim();
                // Only '#' marks a comment, and indented '#' lines are skipped too because the
                // line is trimmed first.
                if (t.Length == 0 || t.StartsWith("#")) continue;
                int eq = t.IndexOf('=');
                // eq <= 0 skips lines without '=' and lines with an empty key such as "=4". The
                // split is at the first '=', so values may contain '='.
                if (eq <= 0) continue;
                // Keys are case-insensitive. Unknown keys fall through the switch, and a repeated
                // key ends with its last value.
                string key = t.Substring(0, eq).Trim().ToLowerInvariant();
                string val = t.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "iso_path": c.IsoPath = val; break;
                    // Non-numeric or out-of-range values keep the default, so "scale=8" leaves 4.
                    case "scale": if (int.TryParse(val, out k) && k >= 1 && k <= 4) c.Scale = k; break;
                    // Booleans accept only "1" or "true" in any case. Any other text, such as
                    // "yes", sets false instead of keeping the default.
                    case "widescreen": c.Widescreen = (val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase)); break;
                    case "fps60": c.Fps60 = (val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase)); break;
                    case "fullscreen": c.Fullscreen = (val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase)); break;
                    // Any value other than exactly "vulkan" (case-sensitive) becomes "dx12".
                    case "backend": c.Backend = (val == "vulkan") ? "vulkan" : "dx12"; break;
                    case "sharp_2d": c.Sharp2D = (val == "0" || val == "1" || val == "2") ? val : "1"; break;
                    case "modern_camera": if (int.TryParse(val, out k) && k >= 0 && k <= 2) c.ModernCamera = k; break;
                    case "camera_sens": if (int.TryParse(val, out k) && k >= 25 && k <= 300) c.CameraSens = k; break;
                    case "camera_invert_y": c.CameraInvertY = (val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase)); break;
                    case "adaptive_controls": c.AdaptiveControls = (val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase)); break;
                    // An empty value resets to "auto". Other text is lowercased but not checked
                    // against the listed languages.
                    case "lang": c.Lang = string.IsNullOrEmpty(val) ? "auto" : val.ToLowerInvariant(); break;
                    case "mod": c.ModName = val; break;
                }
            }
            return c;
        }

        /// <summary>
        /// Fields are written without validation, so an out-of-range value set in code is saved
        /// as-is and then rejected by the next Load.
        /// </summary>
        public void Save(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("# Evergrace Native Port - Configuracoes do Launcher");
            sb.AppendLine("iso_path=" + IsoPath);
            sb.AppendLine("scale=" + Scale);
            sb.AppendLine("widescreen=" + (Widescreen ? "1" : "0"));
            sb.AppendLine("fps60=" + (Fps60 ? "1" : "0"));
            sb.AppendLine("fullscreen=" + (Fullscreen ? "1" : "0"));
            sb.AppendLine("backend=" + Backend);
            sb.AppendLine("sharp_2d=" + Sharp2D);
            sb.AppendLine("modern_camera=" + ModernCamera);
            sb.AppendLine("camera_sens=" + CameraSens);
            sb.AppendLine("camera_invert_y=" + (CameraInvertY ? "1" : "0"));
            sb.AppendLine("adaptive_controls=" + (AdaptiveControls ? "1" : "0"));
            sb.AppendLine("lang=" + Lang);
            sb.AppendLine("mod=" + ModName);
            // The whole file is replaced, so lines this method does not generate, including
            // unknown keys and hand-written comments, are lost.
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }
}
