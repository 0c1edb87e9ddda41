/// <summary>
/// Enumerates two destruction types, LuzSegunVoz and LuzSegunTiempoDeDestruccion, with underlying
/// values 0 and 1.
/// </summary>
public enum DestructionType
{
	LuzSegunVoz,
	LuzSegunTiempoDeDestruccion
}
