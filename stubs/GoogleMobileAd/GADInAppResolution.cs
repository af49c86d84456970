// Stand-in for Stan's Assets Google Mobile Ad in-app resolutions (GADInAppResolution): a plain stand-in.
public enum GADInAppResolution
{
    GADInAppResolutionBackground
}
