/* knockout.mapping-2.4.1.js: stand-in, the exam player's scripts are not part of this repository. */
