using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// Handlers receive the raising component as ISkeletonAnimation, so one handler can serve
	/// several components and read each one's Skeleton.
	/// </summary>
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);

	/// <summary>Interface for a skeleton component, such as <c>SkeletonAnimator</c> or <c>SkeletonAnimation</c>.</summary>
	public interface ISkeletonAnimation {
		/// <summary>See <c>SkeletonAnimation.UpdateLocal</c>. <c>SkeletonAnimator.UpdateLocal</c> doesn't exist yet. Use <c>Skeleton.UpdateWorld()</c> instead.</summary>
		event UpdateBonesDelegate UpdateLocal;

		/// <summary>See <c>SkeletonAnimation.UpdateWorld</c>. <c>SkeletonAnimator.UpdateWorld</c> doesn't exist yet. Use <c>Skeleton.UpdateWorld()</c> instead.</summary>
		event UpdateBonesDelegate UpdateWorld;

		/// <summary>See <c>SkeletonAnimation.UpdateComplete</c>. <c>SkeletonAnimator.UpdateComplete</c> doesn't exist yet. Use <c>Skeleton.UpdateWorld()</c> instead.</summary>
		event UpdateBonesDelegate UpdateComplete;

		/// <summary>Returns the <c>Skeleton</c> instance being managed by the component.</summary>
		Skeleton Skeleton { get; }
	}

	/// <summary>Interface for a component that is driven by an <c>AnimationState</c> instance, such as <c>SkeletonAnimation</c>.</summary>
	public interface IAnimationStateComponent {
		/// <summary>Returns the <c>AnimationState</c> instance being managed by the component.</summary>
		AnimationState AnimationState { get; }
	}

	/// <summary>Interface for a component that holds a <c>Skeleton</c> instance, such as <c>SkeletonAnimator</c> or <c>SkeletonAnimation</c>.</summary>
	public interface ISkeletonComponent {
		/// <summary>Returns the <c>Skeleton</c> instance being managed by the component.</summary>
		Skeleton Skeleton { get; }

		/// <summary>Returns the <c>SkeletonDataAsset</c> instancebeing managed by the component.</summary>
		global::SkeletonDataAsset SkeletonDataAsset { get; }
	}

	/// <summary>
	/// Narrower than ISkeletonComponent: it exposes only the data asset, with no Skeleton property.
	/// The global:: qualifier resolves SkeletonDataAsset from the root namespace rather than from
	/// anything nested under Spine.Unity.
	/// </summary>
	public interface ISkeletonDataAssetComponent {
		/// <summary>Returns the <c>SkeletonDataAsset</c> instancebeing managed by the component.</summary>
		global::SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
