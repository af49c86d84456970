// Stand-in for Stan's Assets Google Mobile Ad banner sizes (GADBannerSize): a plain stand-in.
public enum GADBannerSize
{
    SMART_BANNER
}
