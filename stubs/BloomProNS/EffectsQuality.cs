// Stand-in for Bloom Pro's EffectsQuality (the package can't be had here): the quality levels.
namespace BloomProNS {
	public enum EffectsQuality { High, Normal, Fastest }
}
