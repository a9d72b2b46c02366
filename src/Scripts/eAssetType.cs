// The kinds of sub-level a StageRoot holds (StageLib picks one of each by difficulty).
public enum eAssetType
{
	TUTORIAL,
	BOSS,
	ATRIUM,
	ELECTRONICS,
	EXTERIOR,
	FOODCOURT
}
