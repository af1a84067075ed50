// Stand-in for DOTween's DOVirtual (the library can't be had here): EasedValue with the standard
// Penner easing curves, written from their maths. t is clamped to [0,1]; Back curves use the
// overshoot (1.70158 by default), OutElastic takes it as its amplitude (period 0.3).
using System;

namespace DG.Tweening {
	public static class DOVirtual {
		public const float DefaultOvershoot = 1.70158f;

		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType) {
			return EasedValue(from, to, lifetimePercentage, easeType, DefaultOvershoot);
		}

		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float overshoot) {
			return from + (to - from) * Evaluate(easeType, lifetimePercentage, overshoot);
		}

		static float Evaluate(Ease ease, float t, float s) {
			if (float.IsNaN(t)) t = 0f;
			t = Math.Clamp(t, 0f, 1f);
			double x = t, u = 1 - x;
			switch (ease) {
				case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
				case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
				case Ease.InQuad: return (float)(x * x);
				case Ease.InCubic: return (float)(x * x * x);
				case Ease.OutCubic: return (float)(1 - u * u * u);
				case Ease.InOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(2 - 2 * x, 3) / 2);
				case Ease.InQuart: return (float)Math.Pow(x, 4);
				case Ease.OutQuart: return (float)(1 - Math.Pow(u, 4));
				case Ease.InQuint: return (float)Math.Pow(x, 5);
				case Ease.OutQuint: return (float)(1 - Math.Pow(u, 5));
				case Ease.OutExpo: return t >= 1f ? 1f : (float)(1 - Math.Pow(2, -10 * x));
				case Ease.OutCirc: return (float)Math.Sqrt(1 - u * u);
				case Ease.OutElastic: {
					if (t <= 0f || t >= 1f) return t;
					double p = 0.3, a = s, shift;
					if (a < 1) { a = 1; shift = p / 4; } else shift = p / (2 * Math.PI) * Math.Asin(1 / a);
					return (float)(a * Math.Pow(2, -10 * x) * Math.Sin((x - shift) * 2 * Math.PI / p) + 1);
				}
				case Ease.InBack: return (float)((s + 1) * x * x * x - s * x * x);
				case Ease.OutBack: return (float)(1 + (s + 1) * Math.Pow(x - 1, 3) + s * Math.Pow(x - 1, 2));
				case Ease.InOutBack: {
					double c = s * 1.525;
					return (float)(x < 0.5
						? Math.Pow(2 * x, 2) * ((c + 1) * 2 * x - c) / 2
						: (Math.Pow(2 * x - 2, 2) * ((c + 1) * (2 * x - 2) + c) + 2) / 2);
				}
				default: return t;
			}
		}
	}
}
