public enum Brimetro2DT_TerrainDirection { Top, Bottom, Left, Right }
