/// <summary>
/// The kinds a skill can be of: damage type, effect timing, particle spawn point and tier.
/// </summary>
public static class SkillList
{
	public enum SkillType { attack, melee, ranged, magic }
	public enum FXType { attack, charge, special }
	public enum ParticlePos { head, middle, foot, floor, launcher, weapon }
	public enum Tier { One, Two, Three, Four, Five }
}
