// Stand-in for Spine.Unity's SkeletonDataAsset, global as src's global::SkeletonDataAsset names it.
public class SkeletonDataAsset
{
}
