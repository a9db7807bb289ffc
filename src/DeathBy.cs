public enum DeathBy { Acid, Burn, Cold, Crush }
