// Stand-in for Stan's Assets Google Mobile Ad banner (GoogleMobileAdBanner): a plain stand-in, nothing is drawn.
using System;

public interface GoogleMobileAdBanner
{
    bool ShowOnLoad { set; }

    event Action<GoogleMobileAdBanner> OnLoadedAction;

    void Show();

    void Hide();
}
