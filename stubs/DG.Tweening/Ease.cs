// Stand-in for DOTween's Ease (the library can't be had here): the easing curves the scripts name.
namespace DG.Tweening {
	public enum Ease {
		Linear,
		OutSine, InOutSine,
		InQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InQuint, OutQuint,
		OutExpo, OutCirc, OutElastic,
		InBack, OutBack, InOutBack
	}
}
