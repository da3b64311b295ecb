// Namespaces MelroroDebugDisp.cs names in its usings; nothing of them is used (they held the old battle/effect code).
namespace BattleUnitInfo {}
namespace BattleUnitParam {}
namespace BattleUnitDraw {}
namespace EDComBattle {}
namespace EBComBGList {}
namespace SRPG {}
namespace BattleCommon {}
namespace EffectControlParam {}
namespace EffectControlInfo {}
