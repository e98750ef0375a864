namespace RenbeBex.Services.Sofraa
{
}
