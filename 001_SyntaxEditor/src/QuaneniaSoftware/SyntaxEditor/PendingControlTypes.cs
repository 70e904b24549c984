// Placeholders until the branch that owns these types lands; each is removed when a merge brings the real one.
