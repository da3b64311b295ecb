// MelroroDebugDispObjects.cs が using に書く名前空間。中身は使わない (古い戦闘 / エフェクトのコードがあった)。
namespace BattleUnitInfo {}
namespace BattleUnitParam {}
namespace BattleUnitDraw {}
namespace EDComBattle {}
namespace EBComBGList {}
namespace SRPG {}
namespace BattleCommon {}
namespace EffectControlParam {}
namespace EffectControlInfo {}
