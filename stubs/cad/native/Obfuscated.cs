// Stand-in for the CAD core's natives: classes with obfuscated names (template instances: OdArray, gcroot holders, std containers; used only through pointers).
// Obfuscated names that the glue files use for the same native class as a readable name (one type, two names).
global using ax = OdDbObjectIdArray;
global using ads_ssFree = OdDbObjectIdArray;
global using fy = OdIntArray;
global using go = OdInt32Array;
internal struct acz { }
internal struct asy { }
internal struct asz { }
internal struct ata { }
internal struct ath { }
internal struct ba { }
internal struct bb { }
internal struct bc { }
internal struct bd { }
internal struct bh { }
internal struct bi { }
internal struct bj { }
internal struct bk { }
internal struct bl { }
internal struct bm { }
internal struct bz
{
	internal struct CNode { }
}
internal struct fp
{
	internal struct Buffer { }
}
internal struct fr { }
internal struct fs { }
internal struct fz { }
internal struct ga { }
internal struct gb { }
internal struct gf { }
internal struct gt { }
internal struct gu { }
internal struct gv { }
internal struct hb
{
	internal struct Buffer { }
}
internal struct hl { }
internal struct iz { }
internal struct jf
{
	internal struct Buffer { }
}
internal struct jh
{
	internal struct Buffer { }
}
internal struct jj { }
internal struct jk { }
internal struct jn { }
internal struct jo { }
internal struct js
{
	internal struct Buffer { }
}
internal struct ju
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct jw
{
	internal struct Buffer { }
}
internal struct jx
{
	internal struct Buffer { }
}
internal struct ka { }
internal struct kb { }
internal struct kc { }
internal struct kf
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct kh { }
