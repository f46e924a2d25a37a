using System;

internal static class ImageEncoder
{
    public static bool IsSupported()
    {
        return false;
    }

    private static void CalculateScaleParameters(int referenceWidth, int referenceHeight, int width, int height, bool imageFittedInFrame, out int x, out int y, out int frameWidth, out int frameHeight)
    {
        double widthScale = (double)referenceWidth / (double)width;
        double heightScale = (double)referenceHeight / (double)height;
        double scale = widthScale > heightScale ? heightScale : widthScale;

        frameWidth = imageFittedInFrame ? (int)(width * scale) : width;
        frameHeight = imageFittedInFrame ? (int)(height * scale) : height;

        x = (referenceWidth - frameWidth) / 2;
        y = (referenceHeight - frameHeight) / 2;
    }

    public static UnityEngine.Texture2D Resize(UnityEngine.Texture2D unscaledTexture2D, int referenceWidth, int referenceHeight)
    {
        if (unscaledTexture2D == null)
        {
            return null;
        }

        if (unscaledTexture2D.width == referenceWidth && unscaledTexture2D.height == referenceHeight)
        {
            return unscaledTexture2D;
        }

        int x;
        int y;
        int frameWidth;
        int frameHeight;

        CalculateScaleParameters(unscaledTexture2D.width, unscaledTexture2D.height, referenceWidth, referenceHeight, true, out x, out y, out frameWidth, out frameHeight);

        UnityEngine.Texture2D scaledTexture = new UnityEngine.Texture2D(frameWidth, frameHeight, UnityEngine.TextureFormat.ARGB32, false);
        scaledTexture.SetPixels(unscaledTexture2D.GetPixels(x, y, frameWidth, frameHeight));
        scaledTexture.Apply();

        UnityEngine.RenderTexture renderTexture = UnityEngine.RenderTexture.GetTemporary(referenceWidth, referenceHeight);
        UnityEngine.Graphics.Blit(scaledTexture, renderTexture);
        UnityEngine.RenderTexture previousActive = UnityEngine.RenderTexture.active;
        UnityEngine.RenderTexture.active = renderTexture;
        scaledTexture.Resize(referenceWidth, referenceHeight);
        scaledTexture.ReadPixels(new UnityEngine.Rect(0, 0, referenceWidth, referenceHeight), 0, 0);
        scaledTexture.Apply();
        UnityEngine.RenderTexture.active = previousActive;
        UnityEngine.RenderTexture.ReleaseTemporary(renderTexture);

        return scaledTexture;
    }

    public static string EncodeThumbnail(UnityEngine.Texture2D unscaledTexture2D, ImageFormat format, int maxImageWidth, int maxImageHeight)
    {
        UnityEngine.Texture2D scaledTexture = Resize(unscaledTexture2D, maxImageWidth, maxImageHeight);
        if (scaledTexture == null)
        {
            return string.Empty;
        }

        string base64String = System.Convert.ToBase64String(scaledTexture.EncodeToPNG());

        if (unscaledTexture2D != scaledTexture)
        {
            UnityEngine.Object.Destroy(scaledTexture);
        }
        return base64String;
    }
}
