// Stand-in for VacuumShaders Terrain To Mesh, Unity Standard Assets Vehicles and RenreFen: src keeps their using lines but calls nothing in them, so only the namespaces exist.
namespace VacuumShaders.TerrainToMesh
{
}

namespace UnityStandardAssets.Vehicles.Car
{
}

namespace RenreFen
{
}
