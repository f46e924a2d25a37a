/*
 * Request that sends a privacy format and, for the custom format, an encoded thumbnail of a Unity
 * texture. LoadTexture encodes the texture at the given size and records the image mode.
 * WriteCustomData binds the session and endpoint names in a user scope, then the format in a
 * nested scope. When the format is custom and text is loaded, it also binds a mode-specific value
 * and the encoded text. LoadTexture must run before writing for any image to be sent.
 */
using System;
using UnityEngine;

internal sealed class TextureEntry : ResponseReaderBase
{
    private string text;
    private PrivacyLevel format;
    private ImageMode mode;

    public TextureEntry(PackageInfo package, DeviceInfo device, UserModel user, PrivacyLevel format, IConnectionChannel channel) : base(package, user, channel)
    {
        this.SetFormat(format);
        this.SetIdentifier(StringTable2.Get(-582786427));
        this.SetEndpoint(device);
    }

    /// <summary>
    /// The texture must be non-null. The mode is stored beside the encoded text so WriteCustomData
    /// can label it.
    /// </summary>
    public void LoadTexture(Texture2D texture, ImageMode mode, int width, int height)
    {
        if (texture == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582809688));
        }
        this.SetText(ImageEncoder.EncodeThumbnail(texture, mode, width, height));
        this.SetMode(mode);
    }

    public string Text()
    {
        return this.text;
    }

    private void SetText(string value)
    {
        this.text = value;
    }

    public PrivacyLevel Format()
    {
        return this.format;
    }

    private void SetFormat(PrivacyLevel value)
    {
        this.format = value;
    }

    public ImageMode Mode()
    {
        return this.mode;
    }

    private void SetMode(ImageMode value)
    {
        this.mode = value;
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder) session).Bind())
        {
            using (((IParameterBinder) session).Bind(StringTable2.Get(-582795436)))
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582797173), this.GetSession().GetName());
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582810358), this.GetEndpoint().GetName());
                using (((IParameterBinder) session).Bind(StringTable2.Get(-582809688)))
                {
                    ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582803123), FieldTypeRegistry.ToName(this.Format()));
                    // With a non-custom format, or with no texture loaded, only the format name is
                    // sent.
                    if ((this.Format() == PrivacyLevel.Custom) && (this.Text() != null))
                    {
                        switch (this.Mode())
                        {
                            case ImageMode.Png:
                                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582788709), StringTable2.Get(-582788757));
                                break;

                            case ImageMode.Jpeg:
                                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582788709), StringTable2.Get(-582788744));
                                break;

                            // Modes other than PNG and JPEG throw here at write time, after the
                            // format has already been bound.
                            default:
                                throw new InvalidOperationException(StringTable2.Get(-582788792));
                        }
                        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582796314), this.Text());
                    }
                }
            }
        }
    }
}
